/*
 * Runs quests through PlayMaker machines built in each test. The tests cover a quest finished by
 * talking to an elder, a quest abandoned and restarted at a trigger, and quest givers whose map
 * icons follow which quest is under way. Machines are assembled with GameFixture.Graph and State
 * inside SceneObjects callbacks, wiring actions such as ObjectiveInteract, GameStateAddSpell and
 * QuestCompleteQuest to named transitions. Two helpers read world UI fields by name through
 * BootFixture.Get: Trackers finds trackers aimed at an object, and IconShown names the sprite on a
 * giver's map icon.
 */
using System.Linq;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class QuestTests
{
    /// <summary>The pooled trackers in use that mark the target.</summary>
    static TargetTrackerViewController[] Trackers(Component target)
    {
        // Compares each tracker's target field with the component's transform; the tests expect
        // one match for a marked object and none once it is unmarked.
        return Object.FindObjectsOfType<TargetTrackerViewController>().Where(t => BootFixture.Get<Transform>(t, "target") == target.transform).ToArray();
    }

    /// <summary>The sprite that the map icon over the giver shows ("mainQuestAvailable", ...), or null while it is hidden.</summary>
    static string IconShown(QuestGiver giver)
    {
        // The icon is matched to the giver by equal world position, and Single throws if no icon
        // or more than one sits there.
        var icon = Object.FindObjectsOfType<WorldUIMetaIconViewController>().Single(i => i.transform.position == giver.transform.position);
        var renderer = BootFixture.Get<SpriteRenderer>(icon, "iconSpriteRenderer");
        if (!renderer.enabled) return null;
        // Each candidate name is also a sprite field on the icon. Single returns the one whose
        // sprite the renderer shows and throws if none or several match.
        return new[] { "mainQuestAvailable", "sideQuestAvailable", "new", "inProgress", "bookKeeper" }.Single(sprite => BootFixture.Get<Sprite>(icon, sprite) == renderer.sprite);
    }

    [Fact]
    public void TheFirstQuestGoesOnWhenTheCatTalksToItsElderAndOnCompletionPaysItsRewardsSetsTheNextQuestAndSaves()
    {
        using var game = new GameFixture();
        var nextQuest = BootFixture.Asset<QuestID>("MainQuest_002");
        game.Quests.entries.Add(nextQuest);
        (game.FirstQuest.gold, game.FirstQuest.exp, game.FirstQuest.nextQuest) = (40, 30, nextQuest);
        SpellData spell = game.Spell("Flamepurr", SpellEffectType.Damage, 10, 5);
        Interactable elder = null;
        // The quest's machine: talk to the elder, who teaches a spell; then the quest is done.
        game.SceneObjects.Add(scene =>
        {
            elder = game.Trigger<Interactable>("Elder", game.CatSpawn + Vector3.right);
            // Talk waits for the elder interaction and fires TALKED. Teach adds the spell without
            // equipping it and moves on with FINISHED. Done completes the quest with the
            // quest-complete panel allowed to show.
            GameFixture.Graph(game.FirstQuestMachine,
                GameFixture.State("Talk", new FsmStateAction[] { new ObjectiveInteract { objective = new FsmObject { Value = elder }, objectiveCleared = FsmEvent.GetFsmEvent("TALKED") } }, "TALKED>Teach"),
                GameFixture.State("Teach", new FsmStateAction[] { new GameStateAddSpell { spellDataObject = new FsmObject { Value = spell }, autoEquip = false } }, "FINISHED>Done"),
                GameFixture.State("Done", new FsmStateAction[] { new QuestCompleteQuest { questID = new FsmObject { Value = game.FirstQuest }, dontShowQuestComplete = false } }));
        });
        game.Start();
        var state = Contexts.sharedInstance.gameState;
        QuestEntity quest = Contexts.sharedInstance.quest.GetEntityWithQuestID(game.FirstQuest);
        Assert.Same(game.FirstQuest, state.currentQuest.questID);
        Assert.Equal("Talk", quest.questState.current);

        // The cat walks up to the elder, whom a tracker marks, and talks to him.
        GameFixture.Move(Vector2.right, 30);
        Assert.Single(Trackers(elder));
        // Touch puts the cat at the elder, and the Submit interaction carries the machine from
        // Talk through Teach to Done before the checks that follow.
        GameFixture.Touch(elder, GameFixture.Cat);
        GameFixture.Press(PlayerAction.Submit);

        // Completion clears started and the machine's state, disables the machine and removes the
        // elder's tracker, while the spell given in Teach stays.
        Assert.True(quest.isQuestCompleted && !quest.isQuestStarted);
        Assert.Null(quest.questState.current);
        Assert.False(game.FirstQuestMachine.enabled);
        Assert.Empty(Trackers(elder));
        Assert.Same(spell, Assert.Single(state.spellsAttainedList.value).data);
        Assert.Null(state.currentQuest.questID);
        Assert.Same(nextQuest, state.nextQuest.questID);
        Assert.Equal((40, 30), (state.gold.value, state.experience.value));
        var saved = state.savedGame.value;
        Assert.Equal((40, 30, nextQuest), (saved.gold, saved.exp, saved.nextQuest));
        Assert.Null(saved.currentQuest);

        // The quest-complete panel counts the rewards up, then goes, and the triggers are on again.
        QuestCompletePanelViewController panel = Contexts.sharedInstance.gUI.gUIBase.value.panelCollection.questComplete;
        // Triggers stay off while the panel shows; after 150 frames the counters read 40 and 30
        // and the flag is cleared.
        Assert.True(state.HasGameStateFlag(GameStateFlags.TriggersOff));
        GameFixture.Frames(150);
        Assert.Equal(("40", "30"), (panel.goldText.text, panel.expValueText.text));
        Assert.False(state.HasGameStateFlag(GameStateFlags.TriggersOff));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AnAbandonedQuestTakesBackWhatItsMachineGaveAndStartedAgainItsMachineBeginsAnew()
    {
        using var game = new GameFixture();
        SpellData spell = game.Spell("Flamepurr", SpellEffectType.Damage, 10, 5);
        GameTrigger crossroads = null;
        game.SceneObjects.Add(scene =>
        {
            // Teach gives the spell and passes straight to Travel, which has no actions. The quest
            // therefore rests in Travel with Teach as its only history.
            GameFixture.Graph(game.FirstQuestMachine,
                GameFixture.State("Teach", new FsmStateAction[] { new GameStateAddSpell { spellDataObject = new FsmObject { Value = spell }, autoEquip = false } }, "FINISHED>Travel"),
                GameFixture.State("Travel", new FsmStateAction[0]));
            // At the crossroads the cat turns back (the quest is abandoned), and coming again takes it up.
            crossroads = game.Trigger<GameTrigger>("Crossroads", game.CatSpawn + Vector3.left);
            FsmEvent entered = FsmEvent.GetFsmEvent("ENTERED");
            // The crossroads machine alternates on the same ENTERED event: the first entry
            // abandons the current quest and the second starts the first quest again.
            GameFixture.Graph(crossroads.gameObject.AddComponent<PlayMakerFSM>(),
                GameFixture.State("TurnBack", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = crossroads, triggerEntered = entered } }, "ENTERED>Abandon"),
                GameFixture.State("Abandon", new FsmStateAction[] { new QuestAbandonCurrentQuest() }, "FINISHED>TakeUp"),
                GameFixture.State("TakeUp", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = crossroads, triggerEntered = entered } }, "ENTERED>Start"),
                GameFixture.State("Start", new FsmStateAction[] { new QuestStartQuest { questID = new FsmObject { Value = game.FirstQuest } } }));
        });
        game.Start();
        BootFixture.Frame();
        var state = Contexts.sharedInstance.gameState;
        QuestEntity quest = Contexts.sharedInstance.quest.GetEntityWithQuestID(game.FirstQuest);
        Assert.Single(state.spellsAttainedList.value);
        Assert.Equal(("Travel", "Teach"), (quest.questState.current, Assert.Single(quest.questState.history)));

        GameFixture.Touch(crossroads, GameFixture.Cat);
        BootFixture.Frame();
        // Abandoning leaves the quest neither started nor completed, and takes back the spell its
        // machine gave, in gameState and in the save.
        Assert.False(quest.isQuestStarted || quest.isQuestCompleted);
        Assert.Null(state.currentQuest.questID);
        Assert.Empty(state.spellsAttainedList.value);
        Assert.Null(quest.questState.current);
        Assert.False(game.FirstQuestMachine.enabled);
        Assert.Empty(state.savedGame.value.spellsAttained);

        GameFixture.Touch(crossroads, GameFixture.Cat);
        // The restart runs the machine from its first state again: the spell comes back once, not
        // twice, and the history is only Teach.
        GameFixture.Frames(2);
        Assert.True(quest.isQuestStarted);
        Assert.Single(state.spellsAttainedList.value);
        Assert.Equal(("Travel", "Teach"), (quest.questState.current, Assert.Single(quest.questState.history)));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void WithNoQuestUnderWayEachGiversMapIconShowsItsKindOfQuestBothHideWhileOneGoesOnAndOnlyTheOpenOneComesBack()
    {
        using var game = new GameFixture();
        var mainQuest = BootFixture.Asset<QuestID>("MainQuest_002");
        var sideQuest = BootFixture.Asset<QuestID>("SideQuest_001");
        (mainQuest.Guid, mainQuest.isMainQuest, mainQuest.prerequisites) = (mainQuest.name, true, new[] { game.FirstQuest });
        (sideQuest.Guid, sideQuest.isSideQuest, sideQuest.prerequisites) = (sideQuest.name, true, new[] { game.FirstQuest });
        game.Quests.entries.Add(mainQuest);
        game.Quests.entries.Add(sideQuest);
        // The save: the first quest completed, none under way.
        var save = new SavedGame(Constants.Paths.SavedGame1) { p1position = game.CatSpawn, p2position = game.DogSpawn };
        save.metadata.playTime = System.TimeSpan.FromHours(1);
        save.questsCompleted.Add(game.FirstQuest);
        BootFixture.SaveOnDisk(save);
        QuestGiver mainGiver = null, sideGiver = null;
        GameTrigger well = null;
        game.SceneObjects.Add(scene =>
        {
            mainGiver = game.Giver(mainQuest, game.CatSpawn + new Vector3(3f, 0f, 0f));
            sideGiver = game.Giver(sideQuest, game.CatSpawn + new Vector3(-3f, 0f, 0f));
            // The main quest's machine has a single empty state, so only the side quest can be
            // finished here.
            game.Quest(mainQuest, ("Start", new FsmStateAction[0]));
            // The side quest's machine: the cat finds the well, and the quest is done.
            well = game.Trigger<GameTrigger>("Well", game.CatSpawn + new Vector3(0f, 3f, 0f));
            // Graph then sets the side machine's states: Find waits for the well trigger and Done
            // completes the quest.
            GameFixture.Graph(game.Quest(sideQuest, ("Find", new FsmStateAction[0])),
                GameFixture.State("Find", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = well, triggerEntered = FsmEvent.GetFsmEvent("FOUND") } }, "FOUND>Done"),
                GameFixture.State("Done", new FsmStateAction[] { new QuestCompleteQuest { questID = new FsmObject { Value = sideQuest }, dontShowQuestComplete = false } }));
        });
        game.Start();
        var state = Contexts.sharedInstance.gameState;
        Assert.Null(state.currentQuest.questID);
        Assert.Equal(("mainQuestAvailable", "sideQuestAvailable"), (IconShown(mainGiver), IconShown(sideGiver)));

        // The cat talks to the side quest's giver: its quest starts, and both icons hide.
        GameFixture.Touch(sideGiver, GameFixture.Cat);
        GameFixture.Press(PlayerAction.Submit);
        Assert.Same(sideQuest, state.currentQuest.questID);
        Assert.Equal(((string)null, (string)null), (IconShown(mainGiver), IconShown(sideGiver)));

        // It finds the well: the quest is done, the main quest's icon shows again, the side quest's stays hidden.
        GameFixture.Touch(well, GameFixture.Cat);
        BootFixture.Frame();
        Assert.True(Contexts.sharedInstance.quest.GetEntityWithQuestID(sideQuest).isQuestCompleted);
        Assert.Null(state.currentQuest.questID);
        // The completed side quest's icon stays hidden, while the still-open main quest shows
        // again.
        Assert.Equal(("mainQuestAvailable", (string)null), (IconShown(mainGiver), IconShown(sideGiver)));
        Assert.Empty(BootFixture.Exceptions);
    }
}
