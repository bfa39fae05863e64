using System.Collections.Generic;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;
using Xunit;

public class UpgradeShopTests
{
    [Fact]
    public void KitKatsShopUpgradesTheArmourForItsCostThenTheNextLevelIsTooDearAndLeavingGivesControlBack()
    {
        using var game = new GameFixture();
        var armour = BootFixture.Asset<EquipmentItemData>("LeatherArmour");
        (armour.partType, armour.health, armour.baseUpgradeCost) = (EquipmentPartType.Body, 20, 100);
        game.FirstQuest.gold = 300;
        GameTrigger counter = null;
        // The first quest gives the armour and 300 gold; Kit Kat's counter opens her shop.
        game.FirstQuestStartsWith(
            new GameStateAddItem { itemDataObject = new FsmObject { Value = armour }, level = 1 },
            new QuestCompleteQuest { questID = new FsmObject { Value = game.FirstQuest }, dontShowQuestComplete = true });
        game.SceneObjects.Add(scene =>
        {
            counter = game.Trigger<GameTrigger>("KitKat", game.CatSpawn + Vector3.right);
            GameFixture.Graph(counter.gameObject.AddComponent<PlayMakerFSM>(),
                GameFixture.State("Wait", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = counter, triggerEntered = FsmEvent.GetFsmEvent("VISIT") } }, "VISIT>Shop"),
                GameFixture.State("Shop", new FsmStateAction[] { new GUIShowUpgradePanel { paneltype = UpgradePanelType.KitKat } }, "FINISHED>Wait"));
        });
        var checks = new List<AchievementID>();
        AchievementSystem.checkAchievement.AddListener(checks.Add);
        game.Start();
        BootFixture.Frame();
        var state = Contexts.sharedInstance.gameState;
        var shop = Object.FindObjectOfType<UpgradePanelViewControllerV2>();
        var message = BootFixture.Get<MessagePanelViewController>(shop, "messagePanel");

        // At the counter the shop opens on her armour; a press and a yes buy its next level: 100 × (1 + 1).
        GameFixture.Touch(counter, GameFixture.Cat);
        GameFixture.Frames(30);
        Assert.Equal(InputState.UI, Contexts.sharedInstance.input.inputState.value);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Press(PlayerAction.Select);
        Assert.Equal((2, 100), (state.equipmentList.value[0].level, state.gold.value));
        GameFixture.Frames(60);
        var goldCounter = BootFixture.Get<StatIconText>(BootFixture.Get<GoldCounter>(shop, "goldCounter"), "goldIconText");
        Assert.Equal("100", BootFixture.Get<TextMeshProUGUI>(goldCounter, "textMesh").text);
        // Only a new item counts for Fashionista Tails, not a level bought.
        AchievementSystem.checkAchievement.RemoveListener(checks.Add);
        Assert.Single(checks, AchievementID.FashionistaTails);

        // The press that closes the armour's panel asks for level 3 (300): not enough gold.
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Frames(30);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Frames(30);
        Assert.True(message.baseCanvas.enabled);
        Assert.Equal((2, 100), (state.equipmentList.value[0].level, state.gold.value));
        // The message's text runs out at a press and it closes at the next; then Back leaves.
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Frames(30);
        GameFixture.Press(PlayerAction.Back);
        GameFixture.Frames(30);
        Assert.Equal((InputState.World, PauseFlags.None), (Contexts.sharedInstance.input.inputState.value, state.pause.flags));
        Assert.Empty(BootFixture.Exceptions);
    }
}
