using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class CreditsTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void ShownCreditsScrollUpAndLoopUntilCancelClosesThem()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.config.SetPlatform(Platform.Windows);
        contexts.input.SetInputSystemType(InputSystemType.Console);
        contexts.config.SetGameConfig(ScriptableObject.CreateInstance<GameConfigData>());
        var guiBase = new GameObject("GUIBase");
        guiBase.SetActive(false);
        contexts.gUI.SetGUIBase(guiBase.AddComponent<GUIBase>());
        Resources.Register(nameof(InventoryConfig), ScriptableObject.CreateInstance<InventoryConfig>());
        Resources.Register(nameof(CatQuest.Data.ControllerGlyphs), ScriptableObject.CreateInstance<CatQuest.Data.ControllerGlyphs>());

        // The credits panel as the title scene holds it: the scrolling content and a back button.
        var panel = new GameObject("Credits");
        panel.SetActive(false);
        var credits = panel.AddComponent<CreditsViewController>();
        Set(credits, "canvas", panel.AddComponent<Canvas>());
        Set(credits, "canvasGroup", panel.AddComponent<CanvasGroup>());
        var content = new GameObject("Content").AddComponent<CreditsContentViewController>();
        content.transform.SetParent(panel.transform);
        Set(content, "appleSpacing", new GameObject("Spacing"));
        Set(content, "appleGroup", new GameObject("Apple"));
        var back = new GameObject("Back");
        back.SetActive(false);
        var backButton = back.AddComponent<BackButton>();
        var backItem = back.AddComponent<TextMenuItem>();
        backItem.overrideTextColors = true;
        Set(backItem, "menuItemText", back.AddComponent<TextMeshProUGUI>());
        var hint = back.AddComponent<ButtonHint>();
        Set(hint, "pcHint", BootFixture.Wired(BootFixture.Child(back, "PC").AddComponent<ButtonHintPC>()));
        Set(hint, "gamepadHint", BootFixture.Wired(BootFixture.Child(back, "Pad").AddComponent<ButtonHintGamepad>()));
        Set(backButton, "menuItem", backItem);
        Set(backButton, "buttonHint", hint);
        Set(credits, "contentViewController", content);
        Set(credits, "backButton", backButton);
        Set(credits, "moveSpeed", 100f);
        Set(credits, "startYPosition", -50f);
        Set(credits, "endYPosition", 50f);
        panel.SetActive(true);

        int closed = 0;
        credits.OnClose.AddListener(() => closed++);
        credits.Show();
        var heights = new List<float>();
        for (int i = 0; i < 6; i++)
        {
            EngineLoop.Frame(0.25f);
            heights.Add(content.transform.localPosition.y);
        }
        // 25 up a frame from the start, back to the start on reaching the end.
        Assert.Equal(new[] { -25f, 0f, 25f, -50f, -25f, 0f }, heights);

        var uiInput = new UIInputEventSystem(contexts);
        contexts.gUI.gUIBaseEntity.ReplaceUIInput(0, UIInputActions.Cancel);
        uiInput.Execute();
        Assert.Equal(1, closed);
        Assert.False(credits.IsShown());

        EngineLoop.Frame(0.25f);
        Assert.Equal(0f, content.transform.localPosition.y);
        contexts.gUI.gUIBaseEntity.ReplaceUIInput(0, UIInputActions.Cancel);
        uiInput.Execute();
        Assert.Equal(1, closed);
    }
}
