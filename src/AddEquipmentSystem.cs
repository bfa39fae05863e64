/*
 * Applies "add" inventory commands for equipment to the shared equipment list by listening for
 * entities that join a group needing item data, a level and a command. Each subscription is made
 * in Initialize and removed in TearDown. An item that is not yet owned is appended as new
 * equipment. An item that is already owned gets a merged level. If someone is wearing it, unequip
 * and equip commands are queued to refresh it. A handled entity is flagged as destroyed, while
 * non-add commands are left untouched.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class AddEquipmentSystem : IInitializeSystem, ITearDownSystem
{
    IGroup<GameStateEntity> entities;
    GameStateContext stateContext;

    public AddEquipmentSystem(Contexts contexts)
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

    /// <summary>
    /// Runs when an entity gains all three matched components. Equipment is matched by `itemData`
    /// equality, so the list keeps one entry per item data.
    /// </summary>
    private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity e, int index, IComponent component)
    {
        if (e.inventoryCommand.value != InventoryCommand.Add)
        {
            return;
        }

        List<Equipment> equipmentList = stateContext.equipmentList.value;
        Equipment equipment = equipmentList.Find(equip => equip.itemData == e.equipmentItemData.value);
        if (equipment == null)
        {
            stateContext.equipmentList.value.Add(new Equipment(e.equipmentItemData.value, e.inventoryLevel.value));
            AchievementSystem.checkAchievement.Invoke(AchievementID.FashionistaTails);
        }
        else
        {
            // `prevLevel` keeps the level before the merge. Incoming 4 onto owned 3 gives min 3
            // and max 4, so the new level is 4 + ceil(3/2) = 6.
            equipment.prevLevel = equipment.level;
            int minLevel = e.inventoryLevel.value < equipment.prevLevel ? e.inventoryLevel.value : equipment.prevLevel;
            int maxLevel = e.inventoryLevel.value > equipment.prevLevel ? e.inventoryLevel.value : equipment.prevLevel;
            equipment.level = maxLevel + Mathf.CeilToInt((float) minLevel / 2);

            //Re-equip if owner already owns equipment.
            Owner owner = stateContext.GetEquipmentOwner(equipment);
            if (owner != Owner.None)
            {
                // Unequip is queued before equip for the same part type, so the slot is cleared
                // before the upgraded item goes back in.
                stateContext.CreateUnequipItemCommand(owner, equipment.itemData.partType);
                stateContext.CreateEquipItemCommand(equipment.itemData, owner, equipment.itemData.partType);
            }
        }

        // Applies only to add commands; other commands returned earlier and are not flagged.
        e.isDestroyed = true;
    }
}
