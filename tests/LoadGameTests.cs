using System;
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
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Overworld")));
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
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Overworld")));
        Assert.Empty(BootFixture.Exceptions);
    }
}
