using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ButtonBindingsTests
{
    [Fact]
    public void ARebindingFromTheOptionsTakesTheNewKeyReplacesAConflictWorksInTheWorldAndDefaultsPutsTheOldKeysBack()
    {
        using var game = new GameFixture();
        // The inventory prefab's page indicators are images, and each spell ring has its four slots.
        GameObject prefab = InventoryConfig.Instance.inventoryViewControllerPrefab;
        foreach (var pager in prefab.GetComponentsInChildren<PagerViewController>(true))
            BootFixture.Get<GameObject>(pager, "pageIndicatorPrefab").AddComponent<UnityEngine.UI.Image>();
        foreach (var ring in prefab.GetComponentsInChildren<CharacterSpellSlotsViewController>(true))
            BootFixture.Set(ring, "slots", Enumerable.Range(0, 4).Select(i => BootFixture.Wired(BootFixture.Child(ring.gameObject, "Slot" + i).AddComponent<SpellSlot>())).ToArray());
        game.Start();
        // Escape in the world (Pause) opens the inventory on its Options tab; "button bindings" is clicked.
        Key(KeyCode.Escape);
        var inventory = Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController;
        var settings = BootFixture.Get<SettingsMenuViewController>(inventory, "settingsMenuViewController");
        Assert.True(BootFixture.RunUntil(() => settings.willHandleInput, 60));
        var bindings = OpenBindings(settings);
        var rows = BootFixture.Get<ButtonBindingsListItem[]>(bindings, "listItems");
        Assert.Equal(new[] { "K", "TAB", "E" }, new[] { Shown(rows[1]), Shown(rows[2]), Shown(rows[13]) });

        // ROLL, then F: the row shows F and K no longer rolls.
        Click(BootFixture.Get<UnityEngine.UI.Button>(rows[1], "button"));
        Key(KeyCode.F);
        Assert.Equal("F", Shown(rows[1]));
        ControllerMap keyboard = KeyboardWorldMap();
        Assert.DoesNotContain(keyboard.AllMaps, m => m.keyCode == KeyCode.K);

        // SWAP, then E (Interact's key): the game's conflict handling replaces Interact's binding,
        // which keeps Return.
        Click(BootFixture.Get<UnityEngine.UI.Button>(rows[2], "button"));
        Key(KeyCode.E);
        Assert.Equal(new[] { "E", "ENT" }, new[] { Shown(rows[2]), Shown(rows[13]) });
        Assert.Equal(new[] { RewiredConsts.Action.Swap_Character }, keyboard.AllMaps.Where(m => m.keyCode == KeyCode.E).Select(m => m.actionId));

        // Cancel returns to the settings list; the inventory closes, and F rolls in the world.
        GameFixture.Press(PlayerAction.Back);
        Assert.True(BootFixture.RunUntil(() => settings.willHandleInput, 60));
        GameFixture.Press(PlayerAction.Back);
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60));
        EngineLoop.SetKey(KeyCode.F, true);
        GameFixture.Frames(2);
        Assert.True(GameFixture.Cat.hasRollCommand);
        EngineLoop.SetKey(KeyCode.F, false);

        // Back in the bindings, DEFAULTS puts the keys back.
        Key(KeyCode.Escape);
        Assert.True(BootFixture.RunUntil(() => settings.willHandleInput, 60));
        OpenBindings(settings);
        Click(BootFixture.Get<UnityEngine.UI.Button>(rows[7], "button"));
        Assert.Equal(new[] { "K", "TAB", "E" }, new[] { Shown(rows[1]), Shown(rows[2]), Shown(rows[13]) });
        Assert.Empty(BootFixture.Exceptions);
    }

    static ButtonBindingsViewController OpenBindings(SettingsMenuViewController settings)
    {
        Click(BootFixture.Get<UnityEngine.UI.Button>(BootFixture.Get<TextMenuItem>(settings, "buttonBindings"), "menuItemButton"));
        GameFixture.Frames(20);
        return BootFixture.Get<ButtonBindingsViewController>(settings, "buttonBindingsController");
    }

    /// <summary>A key pressed for a frame, then let go, and a few frames.</summary>
    static void Key(KeyCode key)
    {
        EngineLoop.SetKey(key, true);
        BootFixture.Frame();
        EngineLoop.SetKey(key, false);
        GameFixture.Frames(3);
    }

    /// <summary>A left click on the button, as the engine's event system sends it.</summary>
    static void Click(Component button)
    {
        var data = new PointerEventData(null) { button = PointerEventData.InputButton.Left };
        foreach (var h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (var h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        foreach (var h in button.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        GameFixture.Frames(3);
    }

    /// <summary>The key the row's hint shows.</summary>
    static string Shown(ButtonBindingsListItem row)
    {
        return BootFixture.Get<ButtonHintPC>(BootFixture.Get<ButtonHint>(row, "buttonHint"), "pcHint").textMesh.text;
    }

    static ControllerMap KeyboardWorldMap()
    {
        return ReInput.players.GetPlayer(0).controllers.maps.GetMap(ControllerType.Keyboard, 0, "World", "Default");
    }
}
