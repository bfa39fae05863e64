/*
 * Applies "add" inventory commands for spells by listening for entities that join a group needing
 * spell data, a level and a command. A spell not yet attained is appended to the shared attained
 * list. A spell already attained has the incoming level added to its level. After either case,
 * both players' maximum mana is recomputed from the attained list. The handled entity is then
 * flagged as destroyed.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class AddSpellSystem : IInitializeSystem, ITearDownSystem
{
    IGroup<GameStateEntity> entities;
    GameStateContext stateContext;

    public AddSpellSystem(Contexts contexts)
    {
        stateContext = contexts.gameState;
        entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.SpellData, GameStateMatcher.InventoryLevel, GameStateMatcher.InventoryCommand));
    }

    public void Initialize()
    {
        entities.OnEntityAdded += Entities_OnEntityAdded;
    }

    public void TearDown()
    {
        entities.OnEntityAdded -= Entities_OnEntityAdded;
    }

    private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity e, int index, IComponent component)
    {
        if (e.inventoryCommand.value != InventoryCommand.Add)
        {
            return;
        }

        List<SpellAttained> spellAttainedList = stateContext.spellsAttainedList.value;
        SpellAttained spell = null;
        // Linear search by spell data equality; the first match wins.
        foreach (var spellAttained in spellAttainedList)
        {
            if (spellAttained.data == e.spellData.data)
            {
                spell = spellAttained;
                break;
            }
        }

        if (spell == null)
        {
            stateContext.spellsAttainedList.value.Add(new SpellAttained
            {
                data = e.spellData.data,
                level = e.inventoryLevel.value
            });
            // The list was mutated in place. Replacing the component with that same list makes the
            // change register as a component replacement, which happens only in this new-spell
            // branch.
            stateContext.ReplaceSpellsAttainedList(stateContext.spellsAttainedList.value);

            AchievementSystem.checkAchievement.Invoke(AchievementID.ArcanePaws);
        }
        else
        {
            // Levels accumulate: an owned level 2 plus an incoming 3 gives 5.
            spell.level += e.inventoryLevel.value;
        }

        UpdateMaxMana();

        e.isDestroyed = true;
    }

    void UpdateMaxMana()
    {
        UpdatePlayerMaxMana(PlayerId.Player1);
        UpdatePlayerMaxMana(PlayerId.Player2);
    }

    void UpdatePlayerMaxMana(int playerId)
    {
        // Reads the game context through `Contexts.sharedInstance` rather than the injected
        // contexts. Players without stats are skipped.
        var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);

        if (playerEntity.hasStats)
        {
            playerEntity.stats.mana.baseValue = Formula.GetPlayerMaxMana(playerEntity.unit.data.mana, Contexts.sharedInstance.gameState.spellsAttainedList.value);
            // After the base changes, current mana is set to the stat's computed `Value`, so mana
            // is refilled to the new maximum.
            playerEntity.mana.value = playerEntity.stats.mana.Value;
        }
    }
}
