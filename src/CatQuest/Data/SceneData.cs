/*
 * Per-scene asset holding background colour and sprites, a particle preset, music and ambient
 * sound, a title with its term, a level, and the chest triggers and spells tied to the scene.
 */
namespace CatQuest.Data {
    using Sirenix.OdinInspector;
    using UnityEngine;

    [System.Serializable]
    [CreateAssetMenu( fileName = "Assets/CQ2/Data/Scenes/NewScene", menuName = "CatQuest/Data/Scene" )]
    public class SceneData : ScriptableObject {

        /// <summary>
        /// Hidden from the inspector, so sceneName is set only from code or keeps its saved value.
        /// </summary>
        [HideInInspector]
        public string                   sceneName;
        public Color                    backgroundColor;
        public Sprite                   backgroundSprite;
        public Sprite                   foregroundSprite;
        /// <summary>
        /// Odin calls IsParticleSystemPresetNonNull by name and shows an error box when it returns
        /// false; the asset still saves.
        /// </summary>
        [ValidateInput( "IsParticleSystemPresetNonNull", infoMessageType:InfoMessageType.Error )]
        public ParticleSystemPreset     particleSystemPreset;
        [AssetList( Path = "CQ2/Data/Sounds" )]
        public SoundData                backgroundMusic;
        [AssetList( Path = "CQ2/Data/Sounds" )]
        public SoundData                ambientSound;
        public string                   sceneTitle;
        public string                   sceneTitleTerm;
        public int                      sceneLevel;
        public TriggerID[]              chests;
        public SpellData[]              spells;

    }
}
