// The Rewired Input Manager prefab as the editor leaves it (Bootstrap instantiates it): Rewired's
// InputManager with the input configuration made in the Rewired editor; and the ControllerGlyphs
// asset of the Resources folder, which names the configuration's joystick types. The start
// program and the tests' fixtures build them (tests/Tests.csproj compiles this file too).
using System;
using System.Linq;
using System.Reflection;
using CatQuest.Data;
using Rewired;
using Rewired.Data;
using Rewired.Data.Mapping;
using UnityEngine;
using Actions = RewiredConsts.Action;

static class RewiredInputManagerPrefab
{
    /// <summary>
    /// The Rewired Input Manager prefab with the input configuration made in the Rewired editor:
    /// the actions, map categories and layout that src/RewiredConsts names (and Defaults and Sort,
    /// which ButtonBindingsViewController names), the default keyboard and mouse maps of the World
    /// and UI categories (which check conflicts with each other), a gamepad (its joystick type and
    /// default World and UI maps), and the keyboard and mouse given to player 1 (id 0) at start.
    /// </summary>
    public static GameObject Build(GameObject holder)
    {
        var data = ScriptableObject.CreateInstance<UserData>();
        data.name = "RewiredUserData";
        data.mapCategories.Add(new InputCategory(0, "Default"));
        data.mapCategories.Add(new InputCategory(1, "World", 2));
        data.mapCategories.Add(new InputCategory(2, "UI", 1));
        data.mapCategories.Add(new InputCategory(3, "System"));
        data.layouts.Add(new InputLayout(0, "Default"));
        data.actions.Add(new InputAction(Actions.Move_Horizontal, "Move Horizontal", 1, "Move Right", "Move Left"));
        data.actions.Add(new InputAction(Actions.Move_Vertical, "Move Vertical", 1, "Move Up", "Move Down"));
        foreach (var (id, name) in new[] { (Actions.Attack, "Attack"), (Actions.Roll, "Roll"), (Actions.Interact, "Interact"),
            (Actions.Swap_Character, "Swap Character"), (Actions.Spell1, "Spell1"), (Actions.Spell2, "Spell2"), (Actions.Spell3, "Spell3"),
            (Actions.Spell4, "Spell4"), (Actions.ToggleInventory, "ToggleInventory"), (52, "Sort") })
            data.actions.Add(new InputAction(id, name, 1));
        foreach (var (id, name) in new[] { (Actions.UISubmit, "UISubmit"), (Actions.UICancel, "UICancel"), (Actions.UIHorizontal, "UIHorizontal"),
            (Actions.UIVertical, "UIVertical"), (Actions.UITopLeft, "UITopLeft"), (Actions.UITopRight, "UITopRight"), (Actions.UIBottomLeft, "UIBottomLeft"),
            (Actions.UIBottomRight, "UIBottomRight"), (Actions.UISwap, "UISwap"), (Actions.UISort, "UISort"), (Actions.UIExit, "UIExit"),
            (Actions.UISpell1, "UISpell1"), (Actions.UISpell2, "UISpell2"), (Actions.UISpell3, "UISpell3"), (Actions.UISpell4, "UISpell4") })
            data.actions.Add(new InputAction(id, name, 2));
        data.actions.Add(new InputAction(Actions.Pause, "Pause", 3));
        data.actions.Add(new InputAction(51, "Defaults", 0));

        var world = Map(data, ControllerType.Keyboard, 1);
        Keys(world, Actions.Move_Horizontal, "D RightArrow", "A LeftArrow");
        Keys(world, Actions.Move_Vertical, "W UpArrow", "S DownArrow");
        Keys(world, Actions.Attack, "J");
        Keys(world, Actions.Roll, "K");
        Keys(world, Actions.Interact, "E Return");
        Keys(world, Actions.Swap_Character, "Tab");
        Keys(world, Actions.Spell1, "Alpha1");
        Keys(world, Actions.Spell2, "Alpha2");
        Keys(world, Actions.Spell3, "Alpha3");
        Keys(world, Actions.Spell4, "Alpha4");
        Keys(world, Actions.ToggleInventory, "I");
        Keys(world, 52, "R");
        Keys(world, Actions.Pause, "Escape");
        var ui = Map(data, ControllerType.Keyboard, 2);
        Keys(ui, Actions.UIHorizontal, "D RightArrow", "A LeftArrow");
        Keys(ui, Actions.UIVertical, "W UpArrow", "S DownArrow");
        Keys(ui, Actions.UISubmit, "E Return");
        Keys(ui, Actions.UICancel, "Escape");
        Keys(ui, Actions.UITopLeft, "LeftBracket");
        Keys(ui, Actions.UITopRight, "RightBracket");
        Keys(ui, Actions.UIBottomLeft, "Minus");
        Keys(ui, Actions.UIBottomRight, "Equals");
        Keys(ui, Actions.UISwap, "Tab");
        Keys(ui, Actions.UISort, "R");
        Keys(ui, Actions.UIExit, "I");
        Keys(ui, Actions.UISpell1, "Alpha1");
        Keys(ui, Actions.UISpell2, "Alpha2");
        Keys(ui, Actions.UISpell3, "Alpha3");
        Keys(ui, Actions.UISpell4, "Alpha4");
        // The mouse: the left button attacks; the UI map is empty.
        Map(data, ControllerType.Mouse, 1).bindings.Add(new ElementAssignment(0, Actions.Attack, Pole.Positive));
        Map(data, ControllerType.Mouse, 2);
        data.playersWithKeyboardAndMouse.Add(0);

        // The gamepad: the left stick moves; the face buttons attack, roll, interact and swap; the
        // shoulders and triggers cast; Back opens the inventory, the right stick's button sorts,
        // Start pauses. In the UI, the left stick or the pad's cross moves, the bottom face button
        // submits, the right one cancels, the shoulders and triggers are the corners.
        var pad = HardwareMap("Gamepad", new Guid("6f1d2a80-3c4b-4e5f-9a61-7b8c9d0e1f20"),
            "Left Stick X", "Left Stick Y", "Right Stick X", "Right Stick Y", "Button South", "Button East", "Button West", "Button North",
            "Left Shoulder", "Right Shoulder", "Left Trigger", "Right Trigger", "Back", "Start", "Left Stick Button", "Right Stick Button",
            "Cross Up", "Cross Right", "Cross Down", "Cross Left");
        data.joysticks.Add(pad);
        var padWorld = Map(data, ControllerType.Joystick, 1, pad);
        Axis(padWorld, Actions.Move_Horizontal, 0);
        Axis(padWorld, Actions.Move_Vertical, 1);
        Buttons(padWorld, (Actions.Attack, 4), (Actions.Roll, 5), (Actions.Interact, 6), (Actions.Swap_Character, 7), (Actions.Spell1, 8), (Actions.Spell2, 9),
            (Actions.Spell3, 10), (Actions.Spell4, 11), (Actions.ToggleInventory, 12), (52, 15), (Actions.Pause, 13));
        var padUI = Map(data, ControllerType.Joystick, 2, pad);
        Axis(padUI, Actions.UIHorizontal, 0);
        Axis(padUI, Actions.UIVertical, 1);
        Buttons(padUI, (Actions.UIVertical, 16), (Actions.UIHorizontal, 17), (Actions.UISubmit, 4), (Actions.UICancel, 5), (Actions.UISwap, 7), (Actions.UITopLeft, 8),
            (Actions.UITopRight, 9), (Actions.UIBottomLeft, 10), (Actions.UIBottomRight, 11), (Actions.UIExit, 12), (Actions.UISort, 15));
        padUI.bindings.Add(new ElementAssignment(18, Actions.UIVertical, Pole.Negative));
        padUI.bindings.Add(new ElementAssignment(19, Actions.UIHorizontal, Pole.Negative));

        var prefab = new GameObject("Rewired Input Manager");
        prefab.transform.SetParent(holder.transform, false);
        prefab.AddComponent<InputManager>().userData = data;
        return prefab;
    }

    /// <summary>
    /// The ControllerGlyphs asset as the editor leaves it (blank art): the hardware joystick maps
    /// it names for the consoles' pads, and an entry for each joystick type of the prefab's input
    /// configuration with a blank sprite per element.
    /// </summary>
    public static ControllerGlyphs Glyphs(GameObject prefab)
    {
        var glyphs = ScriptableObject.CreateInstance<ControllerGlyphs>();
        glyphs.name = "ControllerGlyphs";
        glyphs.PS4ControllerMap = HardwareMap("PS4Controller", new Guid("6f1d2a80-3c4b-4e5f-9a61-7b8c9d0e1f21"));
        glyphs.XboxControllerMap = HardwareMap("XboxController", new Guid("6f1d2a80-3c4b-4e5f-9a61-7b8c9d0e1f22"));
        glyphs.SwitchControllerMap = HardwareMap("SwitchController", new Guid("6f1d2a80-3c4b-4e5f-9a61-7b8c9d0e1f23"));
        glyphs.MfiControllerMap = HardwareMap("MFiController", new Guid("6f1d2a80-3c4b-4e5f-9a61-7b8c9d0e1f24"));
        const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        Type entryType = typeof(ControllerGlyphs).GetNestedType("ControllerEntry", BindingFlags.NonPublic);
        Type glyphType = typeof(ControllerGlyphs).GetNestedType("GlyphEntry", BindingFlags.NonPublic);
        var joysticks = prefab.GetComponent<InputManager>().userData.joysticks;
        var entries = Array.CreateInstance(entryType, joysticks.Count);
        for (int i = 0; i < joysticks.Count; i++)
        {
            object entry = Activator.CreateInstance(entryType);
            entryType.GetField("joystick").SetValue(entry, joysticks[i]);
            var elements = Array.CreateInstance(glyphType, joysticks[i].elements.Count);
            for (int e = 0; e < elements.Length; e++)
            {
                object glyph = Activator.CreateInstance(glyphType);
                glyphType.GetField("elementIdentifierId").SetValue(glyph, joysticks[i].elements[e].id);
                glyphType.GetField("elementIdentifierName").SetValue(glyph, joysticks[i].elements[e].name);
                glyphType.GetField("glyph").SetValue(glyph, Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)));
                elements.SetValue(glyph, e);
            }
            entryType.GetField("glyphs").SetValue(entry, elements);
            entries.SetValue(entry, i);
        }
        typeof(ControllerGlyphs).GetField("controllers", fields).SetValue(glyphs, entries);
        return glyphs;
    }

    /// <summary>A joystick type: its guid, and its elements named in order of their ids (the first four axes, the others buttons).</summary>
    static HardwareJoystickMap HardwareMap(string name, Guid guid, params string[] elements)
    {
        var map = ScriptableObject.CreateInstance<HardwareJoystickMap>();
        map.name = name;
        map.guid = guid;
        map.elements.AddRange(elements.Select((e, id) => new HardwareElement { id = id, name = e, type = id < 4 ? ControllerElementType.Axis : ControllerElementType.Button }));
        return map;
    }

    static ControllerMapData Map(UserData data, ControllerType controllerType, int categoryId, HardwareJoystickMap joystick = null)
    {
        var map = new ControllerMapData { controllerType = controllerType, categoryId = categoryId, joystick = joystick };
        data.defaultMaps.Add(map);
        return map;
    }

    /// <summary>The joystick's axis drives the action over its full range.</summary>
    static void Axis(ControllerMapData map, int actionId, int axisId)
    {
        map.bindings.Add(new ElementAssignment(ControllerElementType.Axis, axisId, AxisRange.Full, actionId, Pole.Positive));
    }

    static void Buttons(ControllerMapData map, params (int actionId, int buttonId)[] buttons)
    {
        foreach (var (actionId, buttonId) in buttons) map.bindings.Add(new ElementAssignment(buttonId, actionId, Pole.Positive));
    }

    static void Keys(ControllerMapData map, int actionId, string positiveKeys, string negativeKeys = "")
    {
        foreach (var (keys, pole) in new[] { (positiveKeys, Pole.Positive), (negativeKeys, Pole.Negative) })
            foreach (string key in keys.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                map.bindings.Add(new ElementAssignment(Enum.Parse<KeyCode>(key), ModifierKeyFlags.None, actionId, pole));
    }
}
