using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void NewGameInAnEmptySlotTakesANewSaveThenPlaysTheIntroWhichASecondClickSkipsToTheOverworld()
    {
        using var boot = new BootFixture();
        boot.AddTitleScene();
        IntroCutscene intro = null;
        boot.SceneContent["Intro"] = () =>
        {
            var root = BootFixture.Child(null, "Intro");
            root.SetActive(false);
            intro = root.AddComponent<IntroCutscene>();
            BootFixture.Set(intro, "overworldSceneData", boot.Overworld);
            BootFixture.Set(intro, "overworldTransitionData", boot.Transition);
            var consoleSkipHint = BootFixture.Child(root, "ConsoleSkipHint").AddComponent<CanvasGroup>();
            BootFixture.Wired(BootFixture.Child(consoleSkipHint.gameObject, "ButtonHint").AddComponent<ButtonHint>());
            BootFixture.Set(intro, "consoleSkipHint", consoleSkipHint);
            BootFixture.Wired(intro);
            root.SetActive(true);
        };
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        boot.OpenGameMenu();

        // New Game (the first item with no save), then the first slot.
        BootFixture.Press(PlayerAction.Select);
        BootFixture.Press(PlayerAction.Select);

        var gameState = Contexts.sharedInstance.gameState;
        Assert.Equal(Constants.Paths.SavedGame1, gameState.savedGame.value.path);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Intro")));
        // Skipping takes two clicks: the first shows the hint, the second (once it is shown) skips.
        EngineLoop.SetMouseButton(0, true);
        BootFixture.Frame();
        EngineLoop.SetMouseButton(0, false);
        BootFixture.RunUntil(() => false, 30);
        Assert.Equal("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted);
        EngineLoop.SetMouseButton(0, true);
        BootFixture.Frame();
        EngineLoop.SetMouseButton(0, false);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("MainOverworld")));

        // The overworld starts the game from this new save (MainOverworld; its scene and the
        // in-game GUI it starts are editor-made).
        Assert.Equal(Constants.Paths.SavedGame1, gameState.savedGame.value.path);
        Assert.Null(gameState.savedGame.value.metadata.startTime);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void NewGameInAnOccupiedSlotAsksFirstAndOnlyAYesReplacesTheSave()
    {
        using var boot = new BootFixture();
        BootFixture.SaveOnDisk(new SavedGame(Constants.Paths.SavedGame1) { level = 8 });
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        boot.OpenGameMenu();
        var gameState = Contexts.sharedInstance.gameState;

        // New Game (after Continue), then the first slot, which holds the save: no, then yes.
        BootFixture.UIInput(UIInputActions.Down);
        BootFixture.Press(PlayerAction.Select);
        BootFixture.Press(PlayerAction.Select);
        Assert.False(gameState.hasSavedGame);
        BootFixture.Press(PlayerAction.Back);
        BootFixture.RunUntil(() => false, 30);
        Assert.False(gameState.hasSavedGame);
        Assert.False(Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted);
        BootFixture.Press(PlayerAction.Select);
        BootFixture.Press(PlayerAction.Select);

        Assert.Equal(Constants.Paths.SavedGame1, gameState.savedGame.value.path);
        Assert.Equal(1, gameState.savedGame.value.level);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Intro")));
        Assert.Empty(BootFixture.Exceptions);
    }
}
