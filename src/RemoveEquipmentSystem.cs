/*
 * Handles Remove inventory commands for equipment by lowering the owned item's level by the
 * command's amount. When the level reaches zero the item is dropped from the owned list and, if a
 * character wears it, an unequip command is queued for its slot. Commands of other types return
 * untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;
using Entitas;
using CatQuest;

public class RemoveEquipmentSystem : IInitializeSystem, ITearDownSystem
    {
        private IGroup<GameStateEntity> entities;
        private GameStateContext stateContext;

        public RemoveEquipmentSystem(Contexts contexts)
        {
            stateContext = contexts.gameState;
            entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.EquipmentItemData, GameStateMatcher.InventoryLevel, GameStateMatcher.InventoryCommand));
        }

        public void Initialize()
        {
            entities.OnEntityAdded += Entities_OnEntityAdded;
        }
        public void TearDown()
        {
            entities.OnEntityAdded -= Entities_OnEntityAdded;
        }

        private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity entity, int index, IComponent component)
        {
            // Non-Remove commands return without being flagged for destruction.
            if (entity.inventoryCommand.value != InventoryCommand.Remove)
                return;

            List<Equipment> equipments = stateContext.equipmentList.value;

            //can just have 1 max level of same item
            Equipment ownedEquipment = equipments.Find((equipment) =>
            {
                return equipment.itemData == entity.equipmentItemData.value;
            });

            if (ownedEquipment != null)
            {
                // prevLevel follows the new level, e.g. level 3 minus 1 leaves 2 in both fields;
                // only an exact zero removes the entry.
                ownedEquipment.level = ownedEquipment.level - entity.inventoryLevel.value;
                ownedEquipment.prevLevel = ownedEquipment.level;

                if (ownedEquipment.level == 0)
                {
                    equipments.Remove(ownedEquipment);

                    // Queried after the item leaves the list; Owner.None means no character wears
                    // it.
                    var equipmentOwner = stateContext.GetEquipmentOwner(ownedEquipment);
                    if (equipmentOwner != Owner.None)
                    {
                        stateContext.CreateUnequipItemCommand(equipmentOwner, ownedEquipment.itemData.partType);
                    }
                }                
            }
            else
            {
                Debug.LogError("RemoveEquipSystem - no target");
            }

            // Flagged for destruction whether or not a matching item was found.
            entity.isDestroyed = true;
            return;
        }
    }
