/*
 * Melee weapon asset whose swing passes the attacking entity and swing number to CreateAttack on
 * the shared combat context, adding no data of its own.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Items/Weapon/NewSimpleMeleeWeapon", menuName = "CatQuest/Data/Items/Weapon/SimpleMeleeWeapon")]
        public class SimpleMeleeWeaponItemData : WeaponItemData {

                public override void OnWeaponSwing(GameEntity source, int swingNumber) {
                        Contexts.sharedInstance.combat.CreateAttack(source, swingNumber);
                }
        }
}
