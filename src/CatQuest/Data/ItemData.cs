/*
 * Abstract asset base for items; WeaponItemData derives from it.
 */
namespace CatQuest.Data {
        using UnityEngine;
        using UnityEngine.Audio;
        using UnityEngine.Serialization;

        [System.Serializable]
        public abstract class ItemData : ScriptableObject {
        }
}
