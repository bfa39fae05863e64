using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The control settings of the inventory's Options, in the overworld as GameSystems runs it:
/// button bindings (Rewired's maps and input mapper) and rumble (a pad's motors).
/// </summary>
public class ControlSettingsTests
{
    [Fact]
    public void ARebindingFromTheOptionsTakesTheNewKeyRefusesAReservedOneReplacesAConflictWorksInTheWorldAndDefaultsPutsTheOldKeysBackAlone()
    {
        using var game = new GameFixture().Start();
        // A pad plugged in: the controller manager gives it to player one.
        Joystick pad = ReInput.ConnectJoystick("Pad");
        try
        {
            SettingsMenuViewController settings = OpenOptions();
            var bindings = OpenBindings(settings);
            var rows = BootFixture.Get<ButtonBindingsListItem[]>(bindings, "listItems");
            Assert.Equal(new[] { "K", "TAB", "E" }, new[] { Shown(rows[1]), Shown(rows[2]), Shown(rows[13]) });

            // SPELL1, then Minus (the UI's bottom-left corner): refused; Escape then cancels, and both keep their keys.
            GameFixture.Click(BootFixture.Get<Button>(rows[3], "button"));
            GameFixture.Key(KeyCode.Minus);
            GameFixture.Frames(60);
            GameFixture.Key(KeyCode.Escape);
            ControllerMap ui = ReInput.players.GetPlayer(0).controllers.maps.GetMap(ControllerType.Keyboard, 0, "UI", "Default");
            Assert.Equal(new[] { RewiredConsts.Action.UIBottomLeft }, ui.AllMaps.Where(m => m.keyCode == KeyCode.Minus).Select(m => m.actionId));
            Assert.Equal("1", Shown(rows[3]));

            // SPELL1, then a click on the prompt's back (the left button, which SPELL1 refuses):
            // the rebinding ends, so H binds nothing and the rows take input again.
            GameFixture.Click(BootFixture.Get<Button>(rows[3], "button"));
            var back = BootFixture.Get<BackButton>(bindings.bindingsPrompt, "backButton");
            GameFixture.Click(BootFixture.Get<Button>(BootFixture.Get<TextMenuItem>(back, "menuItem"), "menuItemButton"));
            GameFixture.Frames(60);
            GameFixture.Key(KeyCode.H);
            Assert.Equal("1", Shown(rows[3]));
            Assert.True(BootFixture.Get<bool>(bindings, "willHandleInput"));

            // ROLL, then F: the row shows F and K no longer rolls.
            GameFixture.Click(BootFixture.Get<Button>(rows[1], "button"));
            GameFixture.Key(KeyCode.F);
            Assert.Equal("F", Shown(rows[1]));
            ControllerMap keyboard = ReInput.players.GetPlayer(0).controllers.maps.GetMap(ControllerType.Keyboard, 0, "World", "Default");
            Assert.DoesNotContain(keyboard.AllMaps, m => m.keyCode == KeyCode.K);

            // SWAP, then E (Interact's key): the game's conflict handling replaces Interact's binding,
            // which keeps Return.
            GameFixture.Click(BootFixture.Get<Button>(rows[2], "button"));
            GameFixture.Key(KeyCode.E);
            Assert.Equal(new[] { "E", "ENT" }, new[] { Shown(rows[2]), Shown(rows[13]) });
            Assert.Equal(new[] { RewiredConsts.Action.Swap_Character }, keyboard.AllMaps.Where(m => m.keyCode == KeyCode.E).Select(m => m.actionId));

            // A pad's submit on the selected row (SWAP) starts no rebinding: only keys and mouse buttons rebind.
            GameFixture.Press(pad, 4);
            GameFixture.Frames(20);
            Assert.True(BootFixture.Get<bool>(bindings, "willHandleInput"));
            Assert.Equal(ControllerType.Joystick, ReInput.controllers.GetLastActiveControllerType());
            // Y, a key no map binds, still makes the keyboard the last active controller.
            GameFixture.Key(KeyCode.Y);
            Assert.Equal(ControllerType.Keyboard, ReInput.controllers.GetLastActiveControllerType());

            // After the pad's submit, a click on ROLL's row is the mouse's: it starts the rebinding, and G rolls.
            GameFixture.Press(pad, 4);
            GameFixture.Click(BootFixture.Get<Button>(rows[1], "button"));
            GameFixture.Key(KeyCode.G);
            Assert.Equal("G", Shown(rows[1]));

            // Cancel returns to the settings list; the inventory closes, and G rolls in the world.
            GameFixture.Press(PlayerAction.Back);
            Assert.True(BootFixture.RunUntil(() => settings.willHandleInput, 60));
            CloseInventory();
            EngineLoop.SetKey(KeyCode.G, true);
            GameFixture.Frames(2);
            Assert.True(GameFixture.Cat.hasRollCommand);
            EngineLoop.SetKey(KeyCode.G, false);

            // Back in the bindings, DEFAULTS puts the keys back, and keeps the window size that the
            // settings stored.
            PlayerPrefs.SetInt("Screenmanager Resolution Width", 1280);
            OpenBindings(OpenOptions());
            GameFixture.Click(BootFixture.Get<Button>(rows[7], "button"));
            Assert.Equal(new[] { "K", "TAB", "E" }, new[] { Shown(rows[1]), Shown(rows[2]), Shown(rows[13]) });
            Assert.True(PlayerPrefs.HasKey("Screenmanager Resolution Width"));
            Assert.Empty(BootFixture.Exceptions);
        }
        finally
        {
            ReInput.DisconnectJoystick(pad);
        }
    }

    [Fact]
    public void AHitRunsTheHittersPadMotorsAtTheLightRumbleForItsDurationAndNotOnceRumbleIsOffInTheOptions()
    {
        using var game = new GameFixture().Start();
        // A pad plugged in: the controller manager gives it to player one.
        Joystick pad = ReInput.ConnectJoystick("Pad");
        try
        {
            GameEntity slime = game.Spawn(game.Data("Slime", 30, 1), game.CatSpawn + Vector3.right * 0.6f)[0];
            Swing();
            Assert.Equal((0.1f, 0.1f), (pad.GetVibration(0), pad.GetVibration(1)));
            GameFixture.Frames(6);
            Assert.Equal(0f, pad.GetVibration(0));

            // Rumble off (a click on the toggle's right arrow), then the same hit: it lands, without rumble.
            GameFixture.Click(BootFixture.Get<Button>(BootFixture.Get<ToggleMenuItem>(OpenOptions(), "rumbleToggle"), "positiveButton"));
            CloseInventory();
            int health = slime.health.value;
            Swing();
            Assert.True(slime.health.value < health);
            Assert.Equal((0f, 0f), (pad.GetVibration(0), pad.GetVibration(1)));
            Assert.Empty(BootFixture.Exceptions);
        }
        finally
        {
            ReInput.DisconnectJoystick(pad);
        }
    }

    /// <summary>The cat presses Attack, its clip's swing event comes, and the hit resolves.</summary>
    static void Swing()
    {
        GameFixture.Press(PlayerAction.Attack);
        GameFixture.AnimationEvent(GameFixture.Cat, "OnWeaponSwing", 1);
        BootFixture.Frame();
    }

    /// <summary>Escape in the world (Pause): the inventory opens on its Options tab.</summary>
    static SettingsMenuViewController OpenOptions()
    {
        GameFixture.Key(KeyCode.Escape);
        var inventory = Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController;
        var settings = BootFixture.Get<SettingsMenuViewController>(inventory, "settingsMenuViewController");
        Assert.True(BootFixture.RunUntil(() => settings.willHandleInput && Contexts.sharedInstance.input.inputState.value == InputState.UI, 60));
        return settings;
    }

    static void CloseInventory()
    {
        GameFixture.Press(PlayerAction.Back);
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60));
    }

    /// <summary>A click on "button bindings": the bindings screen, once it has faded in.</summary>
    static ButtonBindingsViewController OpenBindings(SettingsMenuViewController settings)
    {
        GameFixture.Click(BootFixture.Get<Button>(BootFixture.Get<TextMenuItem>(settings, "buttonBindings"), "menuItemButton"));
        GameFixture.Frames(20);
        return BootFixture.Get<ButtonBindingsViewController>(settings, "buttonBindingsController");
    }

    /// <summary>The key the row's hint shows.</summary>
    static string Shown(ButtonBindingsListItem row)
    {
        return BootFixture.Get<ButtonHintPC>(BootFixture.Get<ButtonHint>(row, "buttonHint"), "pcHint").textMesh.text;
    }
}
