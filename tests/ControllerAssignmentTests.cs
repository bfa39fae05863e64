using Rewired;
using UnityEngine;
using Xunit;

public class ControllerAssignmentTests
{
    // The configuration's gamepad: the bottom face button (submit in the UI), the left stick, Back (the inventory).
    const int South = 4, StickX = 0, StickY = 1, Back = 12;

    [Fact]
    public void CoopOpensThePromptWhoseBackCancelsAndWhereAPressOnPadBGivesItToPlayerTwoAndPadAToPlayerOneEachMovingItsOwnHeroAndTheHintShowsThePadPressedLast()
    {
        using var game = new GameFixture();
        game.StartAtTitle();
        Player p1 = ReInput.players.GetPlayer(0), p2 = ReInput.players.GetPlayer(1), system = ReInput.players.GetSystemPlayer();
        Joystick padA = ReInput.ConnectJoystick("Pad A"), padB = ReInput.ConnectJoystick("Pad B");
        try
        {
            // Back from the game menu to the mode menu; Down (the down arrow) reaches Co-op,
            // whose prompt hands every controller to the system player while it listens.
            GameFixture.Press(PlayerAction.Back);
            GameFixture.Frames(30);
            GameFixture.Key(KeyCode.DownArrow);
            GameFixture.Press(PlayerAction.Select);
            Assert.True(BootFixture.RunUntil(() => system.controllers.joystickCount == 2));

            // Escape on the keyboard (the system player's UI map) is the prompt's back: solo again.
            EngineLoop.SetKey(KeyCode.Escape, true);
            BootFixture.Frame();
            EngineLoop.SetKey(KeyCode.Escape, false);
            BootFixture.Frame();
            Assert.Equal(GameMode.SinglePlayer, Contexts.sharedInstance.gameState.gameMode.value);
            Assert.False(p2.isPlaying);
            Assert.Equal(new[] { padA, padB }, p1.controllers.Joysticks);

            // Co-op again; a button on pad B assigns it to player two, pad A, the keyboard and mouse to player one.
            GameFixture.Press(PlayerAction.Select);
            Assert.True(BootFixture.RunUntil(() => system.controllers.joystickCount == 2));
            GameFixture.Press(padB, South);
            Assert.Equal(GameMode.TwoPlayer, Contexts.sharedInstance.gameState.gameMode.value);
            Assert.True(p2.isPlaying);
            Assert.Equal(new[] { padB }, p2.controllers.Joysticks);
            Assert.Equal(new[] { padA }, p1.controllers.Joysticks);
            Assert.True(p1.controllers.hasKeyboard && p1.controllers.hasMouse && !p2.controllers.hasKeyboard);
            Assert.Equal(ControllerType.Joystick, ReInput.controllers.GetLastActiveControllerType());

            // Pad A starts a new game in the first slot; the intro is clicked through.
            GameFixture.Press(padA, South);
            GameFixture.Press(padA, South);
            Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Intro")));
            GameFixture.Click();
            BootFixture.RunUntil(() => false, 30);
            GameFixture.Click();
            game.Wake();

            // Pad B's stick moves the dog only, pad A's the cat only.
            Transform cat = GameFixture.Cat.view.transform, dog = GameFixture.Dog.view.transform;
            Stick(padB, Vector2.up, 30);
            Assert.Equal((game.CatSpawn, game.DogSpawn.y + 0.5f), (cat.position, Mathf.Round(dog.position.y * 10f) / 10f));
            Stick(padA, Vector2.up, 30);
            Assert.Equal((game.CatSpawn.y + 0.5f, game.DogSpawn.y + 0.5f), (Mathf.Round(cat.position.y * 10f) / 10f, Mathf.Round(dog.position.y * 10f) / 10f));

            // The HUD's inventory hint: after pad A's Back (open, close) the pad's glyph, after I (open, close) the key.
            var hint = Contexts.sharedInstance.gUI.gUIBase.value.hUDController.inventoryButton.GetComponentInChildren<ButtonHint>(true);
            var gamepadHint = BootFixture.Get<ButtonHintGamepad>(hint, "gamepadHint");
            var pcHint = BootFixture.Get<ButtonHintPC>(hint, "pcHint");
            GameFixture.Press(padA, Back);
            Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.UI, 60));
            GameFixture.Press(padA, Back);
            Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60));
            Assert.True(gamepadHint.gameObject.activeSelf && !pcHint.gameObject.activeSelf);
            Assert.Equal(Glyph(padA, Back), gamepadHint.image.sprite);
            GameFixture.Key(KeyCode.I);
            Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.UI, 60));
            GameFixture.Key(KeyCode.I);
            Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60));
            Assert.True(pcHint.gameObject.activeSelf && !gamepadHint.gameObject.activeSelf);
            Assert.Equal("I", pcHint.textMesh.text);
            Assert.Empty(BootFixture.Exceptions);
        }
        finally
        {
            ReInput.DisconnectJoystick(padA);
            ReInput.DisconnectJoystick(padB);
        }
    }

    /// <summary>The pad's left stick held at the direction for the frames, then let go.</summary>
    static void Stick(Joystick pad, Vector2 direction, int frames)
    {
        pad.SetAxis(StickX, direction.x);
        pad.SetAxis(StickY, direction.y);
        GameFixture.Frames(frames);
        pad.SetAxis(StickX, 0f);
        pad.SetAxis(StickY, 0f);
        GameFixture.Frames(2);
    }

    /// <summary>The glyph the ControllerGlyphs asset holds for the pad's element.</summary>
    static Sprite Glyph(Joystick pad, int element)
    {
        return CatQuest.Data.ControllerGlyphs.Instance.GetGlyph(pad.hardwareTypeGuid, element, AxisRange.Positive);
    }
}
