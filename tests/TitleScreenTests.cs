/*
 * Boots the title scene and walks its menus. A mouse click makes the game-mode menu interactable.
 * Select on its first item then sets single-player mode and passes interaction to the game menu,
 * whose Continue entry stays hidden when there is no save.
 */
using UnityEngine;
using Xunit;

public class TitleScreenTests
{
    [Fact]
    public void AnyButtonShowsTheModeMenuAndSoloOpensTheGameMenuInSinglePlayer()
    {
        using var boot = new BootFixture();
        boot.AddTitleScene();
        // Activating the bootstrap object starts the boot, and RunUntil keeps stepping frames
        // until the title scene is shown.
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        var menu = BootFixture.Get<TitleSceneMenuViewController>(boot.Title, "menu");
        var modeMenu = BootFixture.Get<CanvasGroup>(BootFixture.Get<TitleSceneGameModeMenu>(menu, "gameModeMenu"), "canvasGroup");
        var gameMenu = BootFixture.Get<TitleSceneGameMenu>(menu, "gameMenu");
        Assert.False(modeMenu.interactable);

        // A click (or touch) anywhere; the canvas animation then reaches its event.
        EngineLoop.SetMouseButton(0, true);
        BootFixture.Frame();
        EngineLoop.SetMouseButton(0, false);
        // The press and release span a single frame, and the mode menu is already interactable
        // before the canvas animation's event is sent.
        Assert.True(modeMenu.interactable);
        EngineLoop.Send(BootFixture.Get<TitleSceneCanvasAnimator>(boot.Title, "canvasAnimator").gameObject, "AnimationEvent_OnMenuBecameVisible");

        // Submit on the first item, Solo.
        BootFixture.Press(PlayerAction.Select);

        // Select on the first item both sets the mode and swaps which canvas group accepts input.
        Assert.Equal(GameMode.SinglePlayer, Contexts.sharedInstance.gameState.gameMode.value);
        Assert.False(modeMenu.interactable);
        Assert.True(BootFixture.Get<CanvasGroup>(gameMenu, "canvasGroup").interactable);
        // With no saved game, Continue and Load are not offered.
        Assert.False(BootFixture.Get<TitleSceneMenuItemView>(gameMenu, "continueMenuItem").gameObject.activeSelf);
        Assert.True(BootFixture.Get<TitleSceneMenuItemView>(gameMenu, "newGameMenuItem").gameObject.activeSelf);
        Assert.Empty(BootFixture.Exceptions);
    }
}
