using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine.UI;
using Xunit;

public class InventoryCommandTests
{
    [Fact]
    public void GiftsOfTheFirstQuestAreWornAndTakenOffInTheInventoryAndItsSpellGoesInTheCatsSecondSlot()
    {
        using var game = new GameFixture();
        var armour = BootFixture.Asset<EquipmentItemData>("LeatherArmour");
        (armour.partType, armour.health, armour.defence) = (EquipmentPartType.Body, 20, 5);
        // A passive that changes no stat.
        armour.passiveAbility.type = PassiveType.CritInvulnerable;
        SpellData spell = game.Spell("Flamepurr", SpellEffectType.Damage, 10, 5);
        spell.maxManaIncrease = 4;
        game.FirstQuestStartsWith(
            new GameStateAddItem { itemDataObject = new FsmObject { Value = armour }, level = 1 },
            new GameStateAddSpell { spellDataObject = new FsmObject { Value = spell }, autoEquip = false });
        game.Start();
        BootFixture.Frame();
        var state = Contexts.sharedInstance.gameState;
        GameEntity cat = GameFixture.Cat, dog = GameFixture.Dog;
        Equipment owned = Assert.Single(state.equipmentList.value);
        Assert.Equal(14, cat.stats.mana.Value);

        // The map button opens the inventory; the next tab is the equipment, whose first cell the
        // cat puts on.
        GameFixture.Press(PlayerAction.Map);
        GameFixture.Frames(30);
        Assert.Equal((InputState.UI, PauseFlags.Full), (Contexts.sharedInstance.input.inputState.value, state.pause.flags));
        GameFixture.Press(PlayerAction.DialogueStartAlt);
        GameFixture.Press(PlayerAction.Select);
        Assert.Equal(Owner.Cat, state.GetEquipmentOwner(owned));
        Assert.Equal((70, 5), (cat.stats.health.Value, cat.stats.defence.Value));

        // On the dog's side it is refused while the cat wears it; back on the cat's, it comes off.
        GameFixture.Press(PlayerAction.EquipSwap);
        GameFixture.Press(PlayerAction.Select);
        Assert.Equal(Owner.Cat, state.GetEquipmentOwner(owned));
        Assert.Equal(50, dog.stats.health.Value);
        GameFixture.Press(PlayerAction.EquipSwap);
        GameFixture.Press(PlayerAction.Select);
        Assert.Equal(Owner.None, state.GetEquipmentOwner(owned));
        Assert.Equal((50, 0), (cat.stats.health.Value, cat.stats.defence.Value));

        // The spells tab: the spell is picked, then the second slot's button takes it.
        GameFixture.Press(PlayerAction.DialogueStartAlt);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Press(PlayerAction.Equip2);
        Assert.Same(spell, state.equippedSpells.catSpells[1].data);
        Assert.Null(state.equippedSpells.catSpells[0]);

        GameFixture.Press(PlayerAction.Back);
        GameFixture.Frames(30);
        Assert.Equal((InputState.World, PauseFlags.None), (Contexts.sharedInstance.input.inputState.value, state.pause.flags));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void ClickingTheCatsSlotSelectsItsSpellOnTheGridPageThatHoldsIt()
    {
        using var game = new GameFixture();
        // Thirteen spells fill the first page of twelve; the last, on the second page, goes in the
        // cat's first slot.
        var spells = new SpellData[13];
        var adds = new FsmStateAction[13];
        for (int i = 0; i < 13; i++)
        {
            spells[i] = game.Spell("Spell" + i, SpellEffectType.Damage, 10, 5);
            adds[i] = new GameStateAddSpell { spellDataObject = new FsmObject { Value = spells[i] }, autoEquip = i == 12, character = Owner.Cat };
        }
        game.FirstQuestStartsWith(adds);
        game.Start();
        BootFixture.Frame();
        var state = Contexts.sharedInstance.gameState;
        Assert.Same(spells[12], state.equippedSpells.catSpells[0].data);

        GameFixture.Press(PlayerAction.Map);
        GameFixture.Frames(30);
        GameFixture.Press(PlayerAction.DialogueStartAlt);
        GameFixture.Press(PlayerAction.DialogueStartAlt);

        // A click on the cat's first slot picks its spell, turning the grid to its page, and Select
        // takes it off.
        var inventory = Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController;
        var slots = BootFixture.Get<SpellSlot[]>(BootFixture.Get<CharacterSpellSlotsViewController>(
            BootFixture.Get<InventoryCharacterViewController>(inventory, "leftCharacterViewController"), "spellSlotsViewController"), "slots");
        GameFixture.Click(BootFixture.Get<Button>(slots[0], "button"));
        GameFixture.Press(PlayerAction.Select);
        Assert.Null(state.equippedSpells.catSpells[0]);
        Assert.Empty(BootFixture.Exceptions);
    }
}
