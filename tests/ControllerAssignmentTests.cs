using Rewired;
using UnityEngine;
using Xunit;
using Actions = RewiredConsts.Action;

public class ControllerAssignmentTests
{
    [Fact]
    public void CoopOpensThePromptWhoseBackCancelsAndWhereAPressOnTheSecondPadGivesItToPlayerTwo()
    {
        using var boot = new BootFixture();
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        var menu = BootFixture.Get<TitleSceneMenuViewController>(boot.Title, "menu");
        Player p1 = ReInput.players.GetPlayer(0), p2 = ReInput.players.GetPlayer(1), system = ReInput.players.GetSystemPlayer();
        Joystick pad = ReInput.ConnectJoystick("Pad");
        try
        {
            // Any button shows the mode menu; Up and its release (Down) reach Co-op, whose prompt
            // hands every controller to the system player while it listens.
            EngineLoop.SetMouseButton(0, true);
            BootFixture.Frame();
            EngineLoop.SetMouseButton(0, false);
            EngineLoop.Send(BootFixture.Get<TitleSceneCanvasAnimator>(boot.Title, "canvasAnimator").gameObject, "AnimationEvent_OnMenuBecameVisible");
            Press(p1, Actions.UIVertical);
            Press(p1, Actions.UISubmit);
            Assert.True(BootFixture.RunUntil(() => system.controllers.joystickCount == 1));

            // Escape on the keyboard (the system player's UI map) is the prompt's back: solo again.
            EngineLoop.SetKey(KeyCode.Escape, true);
            BootFixture.Frame();
            EngineLoop.SetKey(KeyCode.Escape, false);
            BootFixture.Frame();
            Assert.Equal(GameMode.SinglePlayer, Contexts.sharedInstance.gameState.gameMode.value);
            Assert.False(p2.isPlaying);
            Assert.Equal(new[] { pad }, p1.controllers.Joysticks);

            // Co-op again; a button on the pad assigns it to player two, the keyboard and mouse to player one.
            Press(p1, Actions.UISubmit);
            Assert.True(BootFixture.RunUntil(() => system.controllers.joystickCount == 1));
            Press(system, Actions.UISubmit, pad);
            Assert.Equal(GameMode.TwoPlayer, Contexts.sharedInstance.gameState.gameMode.value);
            Assert.True(p2.isPlaying);
            Assert.Equal(new[] { pad }, p2.controllers.Joysticks);
            Assert.Empty(p1.controllers.Joysticks);
            Assert.True(p1.controllers.hasKeyboard && p1.controllers.hasMouse && !p2.controllers.hasKeyboard);
            Assert.Equal(ControllerType.Joystick, ReInput.controllers.GetLastActiveControllerType());
            Assert.True(BootFixture.Get<CanvasGroup>(BootFixture.Get<TitleSceneGameMenu>(menu, "gameMenu"), "canvasGroup").interactable);
            Assert.Empty(BootFixture.Exceptions);
        }
        finally
        {
            ReInput.DisconnectJoystick(pad);
        }
    }

    /// <summary>A press and release of the action's button on the controller (the keyboard unless given), a frame each.</summary>
    static void Press(Player player, int actionId, Controller controller = null)
    {
        player.SetButton(actionId, true, controller ?? ReInput.controllers.Keyboard);
        BootFixture.Frame();
        player.SetButton(actionId, false, controller ?? ReInput.controllers.Keyboard);
        BootFixture.Frame();
    }
}
