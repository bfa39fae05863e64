using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CatQuest.Data;
using UnityEngine;
using Xunit;

public class DebugCheatTests
{
    [Fact]
    public void F7GivesEveryEquipmentItemAndOnlyThePlayersSpellsAtLevelOne()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var gameState = Contexts.sharedInstance.gameState;
        gameState.SetEquipmentList(new List<Equipment>());
        gameState.SetSpellsAttainedList(new List<SpellAttained>());
        gameState.SetEquippedItems(
            new[] { new EquippedItem(), new EquippedItem(), new EquippedItem() },
            new[] { new EquippedItem(), new EquippedItem(), new EquippedItem() });
        // The two players GameSystems.Initialize makes (not yet spawned, so without stats).
        Contexts.sharedInstance.game.CreateEntity().AddPlayerId(0);
        Contexts.sharedInstance.game.CreateEntity().AddPlayerId(1);
        var addEquipment = new AddEquipmentSystem(Contexts.sharedInstance);
        var addSpell = new AddSpellSystem(Contexts.sharedInstance);
        addEquipment.Initialize();
        addSpell.Initialize();

        var equipment = ScriptableObject.CreateInstance<EquipmentDatabase>();
        equipment.entries = new List<EquipmentItemData>
        {
            ScriptableObject.CreateInstance<EquipmentItemData>(),
            ScriptableObject.CreateInstance<EquipmentItemData>(),
        };
        var spells = ScriptableObject.CreateInstance<SpellDatabase>();
        var fireball = ScriptableObject.CreateInstance<SpellData>();
        fireball.isPlayerSpell = true;
        spells.entries = new List<SpellData> { fireball, ScriptableObject.CreateInstance<SpellData>() };
        Resources.Register(nameof(EquipmentDatabase), equipment);
        Resources.Register(nameof(SpellDatabase), spells);
        try
        {
            // Bootstrap.Update calls this on F7 in a development build once the game systems run
            // (the booted scene's framework and game systems are not built here).
            var bootstrap = new GameObject("Bootstrap");
            bootstrap.SetActive(false);
            typeof(Bootstrap).GetMethod("Cheat_AddAllSpellsAndEquipment", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(bootstrap.AddComponent<Bootstrap>(), null);

            Assert.Equal(equipment.entries, gameState.equipmentList.value.Select(e => e.itemData));
            Assert.All(gameState.equipmentList.value, e => Assert.Equal(1, e.level));
            var spell = Assert.Single(gameState.spellsAttainedList.value);
            Assert.Equal((fireball, 1), (spell.data, spell.level));
        }
        finally
        {
            EngineLoop.Reset();
            addEquipment.TearDown();
            addSpell.TearDown();
        }
    }
}
