/*
 * Helper methods on the game-state context for queuing requests, querying inventory and saving or
 * loading. Each command helper creates a fresh entity carrying only components. Reactive systems
 * pick those entities up, such as the pause handler or ResetGameStateSystem for Reset. The query
 * helpers read the unique inventory components set up by InitializeGameStateSystem: three
 * equipment slots and four spell slots per character, with cat slots searched before dog slots.
 * The key helpers create no entity; they flip the obtained flag on the per-key entity made at
 * initialization.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;
using CatQuest.Data;
using CQ2;

public static class GameStateContextExtensions
{
    /// <summary>
    /// Returns the entity so callers can attach more components; ResetGameState uses it with
    /// GameStateCommand.Reset.
    /// </summary>
    public static GameStateEntity CreateGameStateCommand(this GameStateContext context, GameStateCommand command)
    {
        var entity = context.CreateEntity();
        entity.AddGameStateCommand(command);
        return entity;
    }

    /// <summary>
    /// The add and remove commands differ only in their InventoryCommand value. Each carries the
    /// item or spell data and the level to add or remove.
    /// </summary>
    public static GameStateEntity CreateAddEquipmentCommand(this GameStateContext context, EquipmentItemData data, int level)
    {
        var entity = context.CreateEntity();
        entity.AddEquipmentItemData(data);
        entity.AddInventoryLevel(level);
        entity.AddInventoryCommand(InventoryCommand.Add);
        return entity;
    }

    public static GameStateEntity CreateAddSpellCommand(this GameStateContext context, SpellData data, int level)
    {
        var entity = context.CreateEntity();
        entity.AddSpellData(data);
        entity.AddInventoryLevel(level);
        entity.AddInventoryCommand(InventoryCommand.Add);
        return entity;
    }

    public static GameStateEntity CreateRemoveEquipmentCommand(this GameStateContext context, EquipmentItemData data, int level)
    {
        var entity = context.CreateEntity();
        entity.AddEquipmentItemData(data);
        entity.AddInventoryLevel(level);
        entity.AddInventoryCommand(InventoryCommand.Remove);

        return entity;
    }

    public static GameStateEntity CreateRemoveSpellCommand(this GameStateContext context, SpellData data, int level)
    {
        var entity = context.CreateEntity();
        entity.AddSpellData(data);
        entity.AddInventoryLevel(level);
        entity.AddInventoryCommand(InventoryCommand.Remove);
        return entity;
    }

    /// <summary>
    /// Equip commands carry no InventoryCommand, only the item, owner and target part. The unequip
    /// variants carry UnequipItem or UnequipSpell and no item data, because the owner and slot
    /// alone name what to remove.
    /// </summary>
    public static GameStateEntity CreateEquipItemCommand(this GameStateContext context, EquipmentItemData data
        , Owner owner, EquipmentPartType partType)
    {
        var entity = context.CreateEntity();
        entity.AddEquipmentItemData(data);
        entity.AddEquipOwner(owner);
        entity.AddEquipmentPartType(partType);
        return entity;
    }

 
    public static GameStateEntity CreateUnequipItemCommand(this GameStateContext context
        , Owner owner, EquipmentPartType partType)
    {
        var entity = context.CreateEntity();
        entity.AddInventoryCommand(InventoryCommand.UnequipItem);
        entity.AddEquipOwner(owner);
        entity.AddEquipmentPartType(partType);
        return entity;
    }

    /// <summary>
    /// slotIndex picks one of the four spell slots allocated per character, so the valid values are
    /// 0 to 3.
    /// </summary>
    public static GameStateEntity CreateEquipSpellCommand(this GameStateContext context
        , SpellData data, Owner owner, int slotIndex)
    {
        var entity = context.CreateEntity();
        entity.AddSpellData(data);
        entity.AddEquipOwner(owner);
        entity.AddSpellSlot(slotIndex);
        return entity;
    }

    public static GameStateEntity CreateUnequipSpellCommand(this GameStateContext context, Owner owner, int slotIndex)
    {
        var entity = context.CreateEntity();
        entity.AddInventoryCommand(InventoryCommand.UnequipSpell);
        entity.AddEquipOwner(owner);
        entity.AddSpellSlot(slotIndex);
        return entity;
    }

    /// <summary>
    /// The pause handler ORs these flags into those already held, so several pause requests
    /// accumulate.
    /// </summary>
    public static void CreatePauseCommand(this GameStateContext context, PauseFlags flags)
    {
        var entity = context.CreateEntity();
        entity.AddPauseCommand(PauseCommand.Pause, flags);
    }

    /// <summary>
    /// Unpause carries no flags because the handler clears every held pause flag at once.
    /// </summary>
    public static void CreateUnpauseCommand(this GameStateContext context)
    {
        var entity = context.CreateEntity();
        entity.AddPauseCommand(PauseCommand.Unpause, PauseFlags.None);
    }

    /// <summary>
    /// Despite the name, no command entity is created. The key's entity made at startup is looked
    /// up and its obtained flag is set immediately. This relies on InitializeGameStateSystem having
    /// created an entity for each key in the key database.
    /// </summary>
    public static void CreateAddKeyCommand(this GameStateContext context, KeyID keyID)
    {        
        var entity = context.GetEntityWithKeyID(keyID);
        entity.isObtained = true;
    }

    public static void CreateRemoveKeyCommand(this GameStateContext context, KeyID keyID)
    {
        var entity = context.GetEntityWithKeyID(keyID);
        entity.isObtained = false;
    }

    /// <summary>
    /// Reads the same per-key entity, so it reflects an add or remove key call at once.
    /// </summary>
    public static bool PlayerHasKey(this GameStateContext context, KeyID keyID)
    {
        return context.GetEntityWithKeyID(keyID).isObtained;
    }

    public static bool IsTwoPlayerMode(this GameStateContext context)
    {
        // Returns false when no game mode has been set yet.
        return context.hasGameMode && context.gameMode.value == GameMode.TwoPlayer;
    }

    /// <summary>
    /// Fills the first three entries of the caller's array, so the array needs at least three. An
    /// empty slot writes null rather than leaving the old entry.
    /// </summary>
    public static void GetEquipmentOnPlayerCharacter(this GameStateContext context
        , PlayerCharacter playerCharacter, Equipment[] equipment)
    {
        var equippedItems = playerCharacter == PlayerCharacter.Cat ? context.equippedItems.cat : context.equippedItems.dog;
        for (int i = 0; i < 3; i++)
        {
            equipment[i] = equippedItems[i] != null ? equippedItems[i].equipment : null;
        }
    }

    /// <summary>
    /// Copies the four spell slots into the caller's array; any character other than Cat reads the
    /// dog slots.
    /// </summary>
    public static void GetSpellsOnPlayerCharacter(this GameStateContext context
        , PlayerCharacter playerCharacter, SpellAttained[] spells)
    {
        var equippedSpells = playerCharacter == PlayerCharacter.Cat ? context.equippedSpells.catSpells : context.equippedSpells.dogSpells;
        for (int i = 0; i < 4; i++)
        {
            spells[i] = equippedSpells[i];
        }        
    }

    /// <summary>
    /// Linear search by item data that returns the first match or null; HasEquipment turns the
    /// result into a bool.
    /// </summary>
    public static Equipment GetObtainedEquipment(this GameStateContext context, EquipmentItemData data)
    {
        var equipmentList = context.equipmentList.value;
        foreach (var equipment in equipmentList)
        {
            if (equipment.itemData == data) return equipment;
        }

        return null;
    }

    public static SpellAttained GetObtainedSpell(this GameStateContext context, SpellData data) 
    {        
        var spellDataList = context.spellsAttainedList.value;
        foreach (var spellAttained in spellDataList)
        {
            if (spellAttained.data == data) return spellAttained;
        }

        return null;
    }

    /// <summary>
    /// Checks the three cat slots before the three dog slots, and returns Owner.None when neither
    /// character wears the equipment.
    /// </summary>
    public static Owner GetEquipmentOwner(this GameStateContext context, Equipment equipment)
    {
        // Cat
        for (int i = 0; i < 3; i++)
        {
            if (context.equippedItems.cat[i].equipment == equipment) return Owner.Cat;
        }

        //Dog
        for (int i = 0; i < 3; i++)
        {
            if (context.equippedItems.dog[i].equipment == equipment) return Owner.Dog;
        }

        return Owner.None;
    }

    /// <summary>
    /// Matches by spell data rather than by instance and skips empty slots, so any SpellAttained
    /// with the same data counts as equipped.
    /// </summary>
    public static Owner GetSpellOwner(this GameStateContext context, SpellAttained spellAttained)
    {
        // Cat
        for (int i = 0; i < 4; i++)
        {
            if (context.equippedSpells.catSpells[i] == null) continue;
            if (context.equippedSpells.catSpells[i].data == spellAttained.data) return Owner.Cat;
        }

        //Dog
        for (int i = 0; i < 4; i++)
        {
            if (context.equippedSpells.dogSpells[i] == null) continue;
            if (context.equippedSpells.dogSpells[i].data == spellAttained.data) return Owner.Dog;
        }

        return Owner.None;
    }

    /// <summary>
    /// Returns the slot index 0 to 3, or -1 if the spell is absent. Example: dog slots [null, fire,
    /// null, ice] searched for ice give 3.
    /// </summary>
    public static int GetSpellEquippedSlotIndex(this GameStateContext context, SpellAttained spellAttained, PlayerCharacter character)
    {
        if (character == PlayerCharacter.Cat)
        {
            for (int i = 0; i < 4; i++)
            {
                if (context.equippedSpells.catSpells[i] == null) continue;
                if (context.equippedSpells.catSpells[i].data == spellAttained.data) return i;
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                if (context.equippedSpells.dogSpells[i] == null) continue;
                if (context.equippedSpells.dogSpells[i].data == spellAttained.data) return i;
            }
        }

        return -1;
    }    

    public static bool HasSpell(this GameStateContext context, SpellData spellData)
    {
        return context.GetObtainedSpell(spellData) != null;
    }

    public static bool HasEquipment(this GameStateContext context, EquipmentItemData itemData)
    {
        return context.GetObtainedEquipment(itemData) != null;
    }    

    /// <summary>
    /// SaveAll includes quest progress, while plain SaveGame leaves it out by default.
    /// </summary>
    public static void SaveAll(this GameStateContext context)
    {
        context.SaveGame(true);
    }

    public static void SaveGame(this GameStateContext context, bool saveQuestProgress = false)
    {
        Debug.LogFormat("SaveGame\nsaveQuestProgress {0}", saveQuestProgress);
        SavedGameHelper.SaveGame(context, saveQuestProgress);
    }

    public static void SavePlayerProgress(this GameStateContext context)
    {
        SavedGameHelper.SavePlayerProgressOnly(context);
    }

    public static void LoadGame(this GameStateContext context)
    {
        Debug.Log("LoadGame");
        SavedGameHelper.LoadGame(context);
    }

    /// <summary>
    /// The reset only queues a Reset command; ResetGameStateSystem performs the reload when the
    /// systems next execute.
    /// </summary>
    public static void ResetGameState(this GameStateContext context)
    {
        context.CreateGameStateCommand(GameStateCommand.Reset);
    }

    /// <summary>
    /// Tests against the pause flags accumulated by ProcessPauseCommandSystem.
    /// </summary>
    public static bool HasPauseFlag(this GameStateContext context, PauseFlags flags)
    {
        return Utils.HasPauseFlag(context.pause.flags, flags);
    }

    public static bool HasGameStateFlag(this GameStateContext context, GameStateFlags flags)
    {
        return Utils.HasGameStateFlag(context.gameStateFlags.value, flags);
    }

    public static void EquipItems(this GameStateContext context)
    {
        SavedGameHelper.EquipItems(context);
    }
}
