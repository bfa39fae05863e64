/*
 * Action that writes a minimum and maximum attack range into shared floats. Monsters take theirs
 * from their attackRange component. Other entities take theirs from the weapon equipped on their
 * player character.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{

	[TaskCategory("Cat Quest/Entity")]
	public class GetWeaponRange : Action
	{
        public SharedGameEntity entity;
        public SharedFloat minRange;
		public SharedFloat maxRange;

		public override TaskStatus OnUpdate()
		{
            GameEntity npc = entity.Value;

            // The minimum is always 0 on both paths, so only the maximum differs.
            if (npc.isMonster)
            {
                this.minRange.Value = 0.0f;
                this.maxRange.Value = npc.attackRange.value;
            }
            else
            {
                var equippedItem = ScriptingUtils.GetEquippedItemOnCharacter(npc.playerCharacter.value, EquipmentPartType.Weapon);
                // With no weapon equipped, both shared floats keep their previous values, yet the
                // task still returns Success.
                if(equippedItem.equipment != null)
                {
                    EquipmentItemData equipmentItemData = equippedItem.equipment.itemData;

                    this.minRange.Value = 0f;
                    this.maxRange.Value = equipmentItemData.attackRange;
                }                
            }

            return TaskStatus.Success;
		}		
	}
}
