/*
 * Asset pairing an effect prefab with a name and two flags, randomizeRotationZ and sort.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace CatQuest.Data
{
    // MODEL

    [System.Serializable, CreateAssetMenu(menuName = "CatQuest/Data/FX/VFX", fileName = C.ASSETS_DIR + "CQ2/Data/FX/VFX/NewVFX")]
    public class VFXData : ScriptableObject
    {
        [AssetsOnly] public GameObject prefab;
        /// <summary>
        /// Hides UnityEngine.Object.name, so it is serialized apart from the asset's own name.
        /// </summary>
        public new string name;
        public bool randomizeRotationZ = false;
        public bool sort = false;
    }
}
