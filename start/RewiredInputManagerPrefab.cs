// The Rewired Input Manager prefab as the editor leaves it (Bootstrap instantiates it): Rewired's
// InputManager with the input configuration made in the Rewired editor. The start program and the
// tests' fixtures build it (tests/Tests.csproj compiles this file too).
using System;
using Rewired;
using Rewired.Data;
using UnityEngine;
using Actions = RewiredConsts.Action;

static class RewiredInputManagerPrefab
{
    /// <summary>
    /// The Rewired Input Manager prefab with the input configuration made in the Rewired editor:
    /// the actions, map categories and layout that src/RewiredConsts names (and Defaults and Sort,
    /// which ButtonBindingsViewController names), the default keyboard and mouse maps of the World
    /// and UI categories, and the keyboard and mouse given to player 1 (id 0) at start.
    /// </summary>
    public static GameObject Build(GameObject holder)
    {
        var data = ScriptableObject.CreateInstance<UserData>();
        data.name = "RewiredUserData";
        foreach (var (id, name) in new[] { (0, "Default"), (1, "World"), (2, "UI"), (3, "System") })
            data.mapCategories.Add(new InputCategory(id, name));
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

        var prefab = new GameObject("Rewired Input Manager");
        prefab.transform.SetParent(holder.transform, false);
        prefab.AddComponent<InputManager>().userData = data;
        return prefab;
    }

    static ControllerMapData Map(UserData data, ControllerType controllerType, int categoryId)
    {
        var map = new ControllerMapData { controllerType = controllerType, categoryId = categoryId };
        data.defaultMaps.Add(map);
        return map;
    }

    static void Keys(ControllerMapData map, int actionId, string positiveKeys, string negativeKeys = "")
    {
        foreach (var (keys, pole) in new[] { (positiveKeys, Pole.Positive), (negativeKeys, Pole.Negative) })
            foreach (string key in keys.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                map.bindings.Add(new ElementAssignment(Enum.Parse<KeyCode>(key), ModifierKeyFlags.None, actionId, pole));
    }
}
