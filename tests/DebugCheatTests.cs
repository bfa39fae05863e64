/*
 * Fills the equipment and spell databases, starts the game, presses F7 for a frame, then checks
 * the game state: every equipment entry, in database order, at level 1, and only the player spell,
 * at level 1.
 */
using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using UnityEngine;
using Xunit;

public class DebugCheatTests
{
    [Fact]
    public void F7InTheRunningGameGivesEveryEquipmentItemAndOnlyThePlayersSpellsAtLevelOne()
    {
        using var game = new GameFixture();
        // The databases in the Resources folders: two items, a player spell and a monster's spell.
        var equipment = Resources.Load<EquipmentDatabase>(nameof(EquipmentDatabase));
        equipment.entries = new List<EquipmentItemData> { BootFixture.Asset<EquipmentItemData>("Sword"), BootFixture.Asset<EquipmentItemData>("Helmet") };
        var fireball = BootFixture.Asset<SpellData>("Fireball");
        // Only Fireball is marked as a player spell here; the single attained spell asserted below
        // expects SlimeSpit to be left out.
        fireball.isPlayerSpell = true;
        Resources.Load<SpellDatabase>(nameof(SpellDatabase)).entries = new List<SpellData> { fireball, BootFixture.Asset<SpellData>("SlimeSpit") };
        game.Start();

        // A development build's debug key, read by Bootstrap.Update once the game systems run.
        EngineLoop.SetKey(KeyCode.F7, true);
        BootFixture.Frame();
        EngineLoop.SetKey(KeyCode.F7, false);
        BootFixture.Frame();

        var gameState = Contexts.sharedInstance.gameState;
        // Assert.Equal compares the two sequences in order, so the list must follow the database's
        // order.
        Assert.Equal(equipment.entries, gameState.equipmentList.value.Select(e => e.itemData));
        Assert.All(gameState.equipmentList.value, e => Assert.Equal(1, e.level));
        var spell = Assert.Single(gameState.spellsAttainedList.value);
        Assert.Equal((fireball, 1), (spell.data, spell.level));
        Assert.Empty(BootFixture.Exceptions);
    }
}
