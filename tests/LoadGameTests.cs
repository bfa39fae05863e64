using System;
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadGameTests
{
    /// <summary>Slot 1 saved first at level 3, slot 3 saved last at level 9; slot 2 empty.</summary>
    static void TwoSavesOnDisk()
    {
        var older = new SavedGame(Constants.Paths.SavedGame1) { level = 3 };
        older.metadata.modificationDate = new DateTime(2026, 12, 1);
        BootFixture.SaveOnDisk(older);
        var newer = new SavedGame(Constants.Paths.SavedGame3) { level = 9 };
        newer.metadata.modificationDate = new DateTime(2026, 12, 10);
        BootFixture.SaveOnDisk(newer);
    }

    [Fact]
    public void ContinueTakesTheLatestSaveAndGoesStraightToTheOverworld()
    {
        using var boot = new BootFixture();
        TwoSavesOnDisk();
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        boot.OpenGameMenu();

        // Continue, the first item when there are saves.
        BootFixture.Press(PlayerAction.Select);

        var savedGame = Contexts.sharedInstance.gameState.savedGame.value;
        Assert.Equal(Constants.Paths.SavedGame3, savedGame.path);
        Assert.Equal(9, savedGame.level);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("MainOverworld")));
        Assert.False(SceneManager.GetSceneByName("Intro").IsValid());
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void LoadIgnoresAnEmptySlotAndLoadsTheChosenSave()
    {
        using var boot = new BootFixture();
        TwoSavesOnDisk();
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        boot.OpenGameMenu();

        // Down twice to Load (after Continue and New Game), then to the second slot, empty.
        BootFixture.UIInput(UIInputActions.Down);
        BootFixture.UIInput(UIInputActions.Down);
        BootFixture.Press(PlayerAction.Select);
        BootFixture.UIInput(UIInputActions.Right);
        BootFixture.Press(PlayerAction.Select);
        BootFixture.RunUntil(() => false, 30);
        Assert.False(Contexts.sharedInstance.gameState.hasSavedGame);
        Assert.False(Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted);

        // The first slot.
        BootFixture.UIInput(UIInputActions.Left);
        BootFixture.Press(PlayerAction.Select);

        Assert.Equal(3, Contexts.sharedInstance.gameState.savedGame.value.level);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("MainOverworld")));
        Assert.Empty(BootFixture.Exceptions);
    }

    static T Entry<T>(string name) where T : BaseDatabaseEntry
    {
        var entry = BootFixture.Asset<T>(name);
        entry.Guid = name;
        return entry;
    }

    [Fact]
    public void TheOverworldLoadRestoresProgressQuestsKeysChestsAndPortalsFromTheSaveOnDisk()
    {
        using var boot = new BootFixture();
        var key = Entry<KeyID>("Key_Forest");
        KeyDatabase.Instance.entries.Add(key);
        KeyDatabase.Instance.entries.Add(Entry<KeyID>("Key_Cave"));
        var chest = Entry<TriggerID>("Chest_07");
        TriggerDatabase.Instance.entries.Add(chest);
        var portal = Entry<PortalID>("Portal_Town");
        PortalIDDatabase.Instance.entries.Add(portal);
        var done = Entry<QuestID>("MainQuest_001");
        var current = Entry<QuestID>("MainQuest_002");
        QuestDatabase.Instance.entries.Add(done);
        QuestDatabase.Instance.entries.Add(current);
        var save = new SavedGame(Constants.Paths.SavedGame2)
        {
            level = 6, exp = 420, gold = 75, dungeonsCleared = 1, isSaveStone = true,
            p1position = new Vector3(3f, 5f, 0f), p2position = new Vector3(4f, 5f, 0f),
            currentQuest = current,
        };
        save.keysObtained.Add(key);
        save.chestsCollected.Add(chest);
        save.portalsUsed.Add(portal);
        save.questsCompleted.Add(done);
        save.questsInProgress.Add(new SavedGame.Quest { id = current, state = "FindTheKing", history = new[] { "Start", "TalkToGuard" } });
        BootFixture.SaveOnDisk(save);

        // The title read the save; the overworld starts the game state and quest systems, then loads.
        var contexts = Contexts.sharedInstance;
        contexts.framework.SetFeatures(Features.All);
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        new RegisterFileSystemServiceSystem(contexts, fileSystem).Initialize();
        contexts.gameState.SetSavedGame(SavedGame.Load(Constants.Paths.SavedGame2));
        var systems = new Entitas.Systems().Add(new GameStateSystems(contexts)).Add(new QuestLogicSystems(contexts));
        systems.Initialize();
        contexts.gameState.LoadGame();

        var gameState = contexts.gameState;
        Assert.Equal((6, 420, 75, 1), (gameState.level.value, gameState.experience.value, gameState.gold.value, gameState.dungeonsCleared.value));
        Assert.Equal(new Vector3(3f, 5f, 0f), gameState.checkpoint.p1position);
        Assert.True(gameState.checkpoint.isSaveStone);
        Assert.Same(current, gameState.currentQuest.questID);
        Assert.True(gameState.GetEntityWithKeyID(key).isObtained);
        Assert.False(gameState.GetEntityWithKeyID(KeyDatabase.Instance.entries[1]).isObtained);
        Assert.True(gameState.GetEntityWithChestID(chest).isObtained);
        Assert.True(gameState.GetEntityWithPortalID(portal).isObtained);
        Assert.True(contexts.quest.GetEntityWithQuestID(done).isQuestCompleted);
        var inProgress = contexts.quest.GetEntityWithQuestID(current);
        Assert.True(inProgress.isQuestStarted);
        Assert.Equal("FindTheKing", inProgress.questState.current);
        Assert.Equal(new[] { "Start", "TalkToGuard" }, inProgress.questState.history);
        systems.TearDown();
    }
}
