/*
 * Covers New Game from the title. In an empty slot it plays the intro and starts play with a new
 * save and the first quest; in an occupied slot it asks first. The first test boots through
 * GameFixture.StartAtTitle. The second builds a bare BootFixture with a save already on disk and
 * boots to the Title scene itself.
 */
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void NewGameInAnEmptySlotPlaysTheIntroThenWakesTheHeroesAtTheSpawnPointsWithTheSaveWrittenAndTheFirstQuestStarted()
    {
        using var game = new GameFixture();
        game.StartAtTitle();

        // New Game (the first item with no save), then the first slot.
        GameFixture.Press(PlayerAction.Select);
        // The first Select picks New Game and the second picks the first slot.
        GameFixture.Press(PlayerAction.Select);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Intro")));
        // Skipping takes two clicks: the first shows the hint, the second (once it is shown) skips.
        GameFixture.Click();
        // After thirty frames the scene is still Intro, so one click did not skip it.
        BootFixture.RunUntil(() => false, 30);
        Assert.Equal("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        GameFixture.Click();
        game.Wake();

        Assert.Equal(game.CatSpawn, GameFixture.Cat.position.value);
        Assert.Equal(game.DogSpawn, GameFixture.Dog.position.value);
        var quest = Contexts.sharedInstance.quest.GetEntityWithQuestID(game.FirstQuest);
        Assert.True(quest.isQuestStarted);
        BootFixture.Frame();
        Assert.Equal("Start", game.FirstQuestMachine.Fsm.ActiveState.Name);
        // Read from disk, not memory, to show the new game was written at level 1 with both spawn
        // points.
        var onDisk = SavedGame.Load(Constants.Paths.SavedGame1);
        Assert.Equal((1, game.CatSpawn, game.DogSpawn), (onDisk.level, onDisk.p1position, onDisk.p2position));
        Assert.NotNull(onDisk.metadata.startTime);
        Assert.Same(game.FirstQuest, onDisk.currentQuest);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void NewGameInAnOccupiedSlotAsksFirstAndOnlyAYesReplacesTheSave()
    {
        using var boot = new BootFixture();
        // A level-8 save in slot one puts Continue first and makes that slot ask before it is
        // replaced.
        BootFixture.SaveOnDisk(new SavedGame(Constants.Paths.SavedGame1) { level = 8 });
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        boot.OpenGameMenu();
        var gameState = Contexts.sharedInstance.gameState;

        // New Game (after Continue), then the first slot, which holds the save: no, then yes.
        BootFixture.UIInput(UIInputActions.Down);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Press(PlayerAction.Select);
        Assert.False(gameState.hasSavedGame);
        // Back answers no; thirty frames later nothing is loaded and no scene transition has
        // begun.
        GameFixture.Press(PlayerAction.Back);
        BootFixture.RunUntil(() => false, 30);
        Assert.False(gameState.hasSavedGame);
        Assert.False(Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Press(PlayerAction.Select);

        Assert.Equal(Constants.Paths.SavedGame1, gameState.savedGame.value.path);
        // Level 1 rather than 8, so the yes replaced the old save with a new one.
        Assert.Equal(1, gameState.savedGame.value.level);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Intro")));
        Assert.Empty(BootFixture.Exceptions);
    }
}
