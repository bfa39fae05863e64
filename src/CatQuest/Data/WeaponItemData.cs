/*
 * Abstract item base whose subclasses implement OnWeaponSwing, which is given the swinging entity
 * and the swing number.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;

namespace CatQuest.Data {
        [System.Serializable]
        public abstract class WeaponItemData : ItemData {

                public abstract void OnWeaponSwing(GameEntity e, int swingNumber);
        }
}
