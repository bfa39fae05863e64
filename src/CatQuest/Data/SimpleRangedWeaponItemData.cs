/*
 * Ranged weapon asset whose swing creates a projectile attack in the shared game context. It takes
 * the launch parameters from the equipped weapon for player-controlled entities and from the
 * unit's data for all others.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Items/Weapon/NewSimpleRangedWeapon", menuName = "CatQuest/Data/Items/Weapon/SimpleRangedWeapon")]
        public class SimpleRangedWeaponItemData : WeaponItemData {

                public override void OnWeaponSwing( GameEntity source, int swingNumber ) {
                        if( source.isPlayerControlled ) {
                                // Reads the character's currently equipped weapon rather than this
                                // asset, so the projectile follows whichever EquipmentItemData is
                                // worn.
                                EquipmentItemData weaponItemData = ScriptingUtils.GetEquippedItemOnCharacter( source.playerCharacter.value, EquipmentPartType.Weapon ).equipment.itemData;
                                Contexts.sharedInstance.game.CreateProjectileAttack( source, weaponItemData.projectileLaunchParams );
                        }else {
                                Contexts.sharedInstance.game.CreateProjectileAttack( source, source.unit.data.projectileLaunchParams );
                        }
                }
        }
}
