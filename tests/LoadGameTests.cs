/*
 * Checks the title menu's Continue and Load items against saves written to disk beforehand. The
 * chosen save must reach gameState, the cat entity, the key and quest entities and a quest's
 * PlayMaker machine. Each test seeds saves with BootFixture.SaveOnDisk and adds its scene setup to
 * SceneObjects before StartAtTitle. It then drives the menu with Press and UIInput, calls Wake and
 * asserts.
 */
using System;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class LoadGameTests
{
    /// <summary>A save as an earlier game left it on disk, played for an hour, saved on the day.</summary>
    static SavedGame Save(string path, int level, int day)
    {
        // Player one stands at (3,5,0) and player two one unit to its right; the Continue test
        // expects the cat back at the first of these.
        var save = new SavedGame(path) { level = level, p1position = new Vector3(3f, 5f, 0f), p2position = new Vector3(4f, 5f, 0f) };
        // Start and modification fall on the given day, the modification one hour in, matching the
        // hour of play; a larger day gives a later save.
        save.metadata.startTime = new DateTime(2026, 12, day);
        save.metadata.playTime = TimeSpan.FromHours(1);
        save.metadata.modificationDate = new DateTime(2026, 12, day, 1, 0, 0);
        return save;
    }

    /// <summary>
    /// Loads the named asset and sets its Guid to that same name, so database entries added here
    /// are keyed by asset name.
    /// </summary>
    static T Entry<T>(string name) where T : BaseDatabaseEntry
    {
        var entry = BootFixture.Asset<T>(name);
        entry.Guid = name;
        return entry;
    }

    [Fact]
    public void ContinueRestoresTheLatestSaveInTheRunningGameWithItsQuestResumedWhereItWas()
    {
        using var game = new GameFixture();
        var key = Entry<KeyID>("Key_Forest");
        KeyDatabase.Instance.entries.Add(key);
        KeyDatabase.Instance.entries.Add(Entry<KeyID>("Key_Cave"));
        var current = Entry<QuestID>("MainQuest_002");
        game.Quests.entries.Add(current);
        // An older save in slot one, on day 1, which Continue must pass over for slot three's
        // day-10 save.
        BootFixture.SaveOnDisk(Save(Constants.Paths.SavedGame1, 3, 1));
        var save = Save(Constants.Paths.SavedGame3, 6, 10);
        save.exp = 420;
        save.gold = 75;
        save.currentQuest = current;
        save.keysObtained.Add(key);
        save.questsCompleted.Add(game.FirstQuest);
        // Saved partway through: the quest is in state FindTheKing, reached through Start and then
        // TalkToGuard.
        save.questsInProgress.Add(new SavedGame.Quest { id = current, state = "FindTheKing", history = new[] { "Start", "TalkToGuard" } });
        BootFixture.SaveOnDisk(save);
        // The second quest's machine: talking to the guard showed the gate.
        QuestObject gate = null;
        PlayMakerFSM machine = null;
        game.SceneObjects.Add(scene =>
        {
            gate = BootFixture.Child(scene, "Gate").AddComponent<QuestObject>();
            var showGate = new ObjectShowObjects { questObjects = new FsmArray { objectReferences = new UnityEngine.Object[] { gate } } };
            // Only TalkToGuard has an action, which shows the gate. The gate can end up active
            // only if the restore goes through that state as well as landing in FindTheKing.
            machine = game.Quest(current, ("Start", new FsmStateAction[0]), ("TalkToGuard", new FsmStateAction[] { showGate }), ("FindTheKing", new FsmStateAction[0]));
        });
        game.StartAtTitle();

        // Continue, the first item when there are saves.
        GameFixture.Press(PlayerAction.Select);
        game.Wake();
        BootFixture.Frame();

        var gameState = Contexts.sharedInstance.gameState;
        Assert.Equal(Constants.Paths.SavedGame3, gameState.savedGame.value.path);
        Assert.Equal((6, 420, 75), (gameState.level.value, gameState.experience.value, gameState.gold.value));
        Assert.Equal(6, GameFixture.Cat.unitLevel.value);
        Assert.Equal(new Vector3(3f, 5f, 0f), GameFixture.Cat.position.value);
        Assert.True(gameState.GetEntityWithKeyID(key).isObtained);
        // Key_Cave is in the database but not in keysObtained, so it must stay unobtained.
        Assert.False(gameState.GetEntityWithKeyID(KeyDatabase.Instance.entries[1]).isObtained);
        Assert.True(Contexts.sharedInstance.quest.GetEntityWithQuestID(game.FirstQuest).isQuestCompleted);
        Assert.Equal("FindTheKing", machine.Fsm.ActiveState.Name);
        Assert.True(gate.gameObject.activeSelf);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void LoadIgnoresAnEmptySlotAndStartsTheChosenSave()
    {
        using var game = new GameFixture();
        BootFixture.SaveOnDisk(Save(Constants.Paths.SavedGame1, 3, 1));
        BootFixture.SaveOnDisk(Save(Constants.Paths.SavedGame3, 9, 10));
        game.StartAtTitle();

        // Down twice to Load (after Continue and New Game), then to the second slot, empty.
        BootFixture.UIInput(UIInputActions.Down);
        BootFixture.UIInput(UIInputActions.Down);
        GameFixture.Press(PlayerAction.Select);
        BootFixture.UIInput(UIInputActions.Right);
        GameFixture.Press(PlayerAction.Select);
        // The condition never holds, so this just runs 30 frames, giving the empty slot time to
        // have started anything before the checks.
        BootFixture.RunUntil(() => false, 30);
        Assert.False(Contexts.sharedInstance.gameState.hasSavedGame);
        Assert.False(Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted);

        // The first slot.
        BootFixture.UIInput(UIInputActions.Left);
        GameFixture.Press(PlayerAction.Select);
        game.Wake();

        Assert.Equal(Constants.Paths.SavedGame1, Contexts.sharedInstance.gameState.savedGame.value.path);
        Assert.Equal(3, GameFixture.Cat.unitLevel.value);
        Assert.Empty(BootFixture.Exceptions);
    }
}
