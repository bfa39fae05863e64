namespace CatQuest.Data {
        using UnityEngine;

        //
        // Key
        //
        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/ParticleSystems/Keys/NewParticleSystemKey", menuName = "CatQuest/Data/ParticleSystems/Key")]
        public class ParticleSystemKey : ScriptableObject {}
}
