/*
 * Condition telling whether the entity attacks at range: monsters take the isRanged value from
 * their unit data, and player-controlled entities need an equipped weapon whose type is Ranged.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CatQuest.Data;
using Debug = UnityEngine.Debug;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityIsUsingRangedWeapon : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            bool isRanged = false;

            if (entity.isMonster)
            {
                isRanged = entity.unit.data.isRanged;
            }

            // Runs after the monster check, so an entity flagged both ways takes the weapon
            // result; an entity with neither flag fails.
            if (entity.isPlayerControlled)
            {
                EquippedItem equippedItem = ScriptingUtils.GetEquippedItemOnCharacter(entity.playerCharacter.value, EquipmentPartType.Weapon);
                isRanged = equippedItem.equipment != null && equippedItem.equipment.itemData.weaponType == WeaponType.Ranged;
            }
            

            return isRanged ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
