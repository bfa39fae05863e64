/*
 * Drives player one's Rewired buttons and axes and checks what the game makes of them, first in
 * the world and then on the title screen. In the world, the attack's aim should follow the stick,
 * and a Map press should swallow an Attack pressed in the same frame. On the title, two presses
 * made in one frame should reach the UI one per frame. Each case owns its fixture through a using,
 * so it is disposed at the end. Both cases finish by checking that no InputAction entities are
 * left in the input context.
 */
using Rewired;
using UnityEngine;
using Xunit;

/// <summary>Presses and the stick as the console input scheme reads them from Rewired, in the world and on the title.</summary>
public class ConsoleInputTests
{
    [Fact]
    public void AttackAimsWhereTheStickPointsAndAMenuPressDropsThePressesAfterItInTheFrame()
    {
        using var game = new GameFixture();
        game.Start();
        GameEntity cat = GameFixture.Cat;
        Player player = ReInput.players.GetPlayer(0);

        // The stick held down-left while Attack goes: the attack aims there.
        player.SetAxis((int)PlayerAction.MoveHorizontal, -0.3f);
        player.SetAxis((int)PlayerAction.MoveVertical, -0.3f);
        GameFixture.Press(PlayerAction.Attack);
        // (-0.3, -0.3) has length about 0.4243, so its unit vector is about (-0.7071, -0.7071);
        // comparing to four places checks the direction, not the stick's magnitude.
        Assert.Equal(-0.7071f, cat.attackCommand.direction.x, 4);
        Assert.Equal(-0.7071f, cat.attackCommand.direction.y, 4);
        player.SetAxis((int)PlayerAction.MoveHorizontal, 0f);
        player.SetAxis((int)PlayerAction.MoveVertical, 0f);
        // With the axes zeroed and frames run, the held stick cannot carry into the menu step.
        GameFixture.Frames(30);

        // Map then Attack in one frame: the inventory opens and the attack is dropped.
        player.SetButton((int)PlayerAction.Map, true);
        player.SetButton((int)PlayerAction.Attack, true);
        // Both buttons go down in this one frame and come up in the next, so the checks below see
        // the state after a full press and release.
        BootFixture.Frame();
        player.SetButton((int)PlayerAction.Map, false);
        player.SetButton((int)PlayerAction.Attack, false);
        BootFixture.Frame();
        Assert.True(Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.IsShown());
        Assert.False(cat.hasAttackCommand);
        Assert.Empty(Contexts.sharedInstance.input.GetEntities(InputMatcher.InputAction));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void WithNoHeroOnScreenTwoPressesInOneFrameReachTheMenuOneAFrame()
    {
        using var boot = new BootFixture();
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        Player player = ReInput.players.GetPlayer(0);

        player.SetButton((int)PlayerAction.Select, true);
        player.SetButton((int)PlayerAction.Back, true);
        BootFixture.Frame();
        GUIEntity gui = Contexts.sharedInstance.gUI.gUIBaseEntity;
        // Only Select is delivered on the first frame, as Submit; Back waits for the following
        // frame.
        Assert.Equal((9999999, UIInputActions.Submit), (gui.uIInput.playerID, gui.uIInput.action));
        BootFixture.Frame();
        Assert.Equal(UIInputActions.Cancel, gui.uIInput.action);
        Assert.Empty(Contexts.sharedInstance.input.GetEntities(InputMatcher.InputAction));
    }
}
