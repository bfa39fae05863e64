/*
 * Asset naming a set of ParticleSystemKey assets to play together, with clear and prewarm flags.
 * The keys are empty marker assets, so each one is told apart only by its asset reference.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/ParticleSystems/Presets/NewParticleSystemPreset", menuName = "CatQuest/Data/ParticleSystems/Preset")]
        public class ParticleSystemPreset : ScriptableObject {

                [InfoBox( "Specify the ParticleSystemKeys that should be played in this preset." )]
                public ParticleSystemKey[]      keys;
                public bool                     clear;
                public bool                     prewarm;
        }
}
