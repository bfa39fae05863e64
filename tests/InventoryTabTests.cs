/*
 * Checks the inventory tab strip on its own. Four tab objects, each with a button and an image,
 * are wired into a tab controller by reflection, and clicks go straight to the buttons' click
 * handlers with no event system. The test then reads the controller's reported selection, its
 * current tab type and the sprite each tab image shows.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InventoryTabTests
{
    /// <summary>
    /// Writes a non-public instance field by name, so the test can wire the same private references
    /// a scene would. A misspelt or public field name makes GetField return null, and the call then
    /// throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Plays the event system's part: a click goes to every click handler on the button's object.
    static void Click(Button button, PointerEventData.InputButton which)
    {
        var data = new PointerEventData(null) { button = which };
        foreach (var handler in button.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
    }

    [Fact]
    public void ALeftClickOnATabSelectsItsTypeAndShowsOnlyItActive()
    {
        EngineLoop.Reset();
        var active = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        var inactive = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

        var root = new GameObject("Tabs");
        // The root stays inactive while its children and controller are wired, so their Awake and
        // OnEnable run only once every private field is set, when the root is activated below.
        root.SetActive(false);
        var tabs = new List<InventoryTab>();
        var buttons = new List<Button>();
        var images = new List<Image>();
        for (int i = 0; i < 4; i++)
        {
            var go = new GameObject("Tab" + i);
            go.transform.SetParent(root.transform);
            var tab = go.AddComponent<InventoryTab>();
            var button = go.AddComponent<Button>();
            var image = go.AddComponent<Image>();
            Set(tab, "button", button);
            Set(tab, "buttonImage", image);
            Set(tab, "activeSprite", active);
            Set(tab, "inactiveSprite", inactive);
            tabs.Add(tab);
            buttons.Add(button);
            images.Add(image);
        }
        var controller = root.AddComponent<TabsViewControllerV2>();
        Set(controller, "tabs", tabs);
        root.SetActive(true);
        EngineLoop.Frame();

        var selected = new List<InventoryTabType>();
        controller.OnTabSelect.AddListener(selected.Add);

        Click(buttons[2], PointerEventData.InputButton.Left);

        Assert.Equal(new[] { InventoryTabType.Spells }, selected);
        Assert.Equal(InventoryTabType.Spells, controller.tabType);
        for (int i = 0; i < 4; i++)
        {
            Assert.Same(i == 2 ? active : inactive, images[i].sprite);
        }

        // Only the left button selects.
        Click(buttons[0], PointerEventData.InputButton.Right);
        // A right click reaches the same handlers but leaves the one earlier event and the Spells
        // selection as they were.
        Assert.Single(selected);
        Assert.Equal(InventoryTabType.Spells, controller.tabType);
    }
}
