// What the scene holding Bootstrap gives it, as the editor leaves it: the camera service, the touch
// bridge and the GUI base prefab, with the plainest values the code needs and blank art. The start
// program and the tests' fixtures build them (tests/Tests.csproj compiles this file too).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class BootstrapPrefabs
{
    /// <summary>The camera service with its transition canvas and images.</summary>
    public static PC2DCameraService CameraService(GameObject go)
    {
        var service = Component<PC2DCameraService>(go);
        var canvas = Child(go, "TransitionCanvas");
        canvas.AddComponent<Canvas>();
        service.transitionCanvas = canvas.AddComponent<CanvasGroup>();
        service.transitionImage = Component<Image>(Child(canvas, "TransitionImage"));
        service.loadingIcon = Component<Image>(Child(canvas, "LoadingIcon"));
        service.backgroundImage = Component<Image>(Child(go, "Background"));
        service.foregroundImage = Component<Image>(Child(go, "Foreground"));
        Set(service, "waterMask", Component<Image>(Child(go, "WaterMask")));
        return service;
    }

    /// <summary>The touch bridge with its markers and lines.</summary>
    public static TouchKitBridge TouchKitBridge(GameObject go)
    {
        var bridge = Component<TouchKitBridge>(go);
        bridge.moveTransform = Child(go, "Move").transform;
        bridge.moveMarkerTransform = Child(go, "MoveMarker").transform;
        bridge.moveMarkerSprite = bridge.moveMarkerTransform.gameObject.AddComponent<SpriteRenderer>();
        bridge.targetMarkerTransform = Child(go, "TargetMarker").transform;
        bridge.targetMarkerSprite = bridge.targetMarkerTransform.gameObject.AddComponent<SpriteRenderer>();
        bridge.line1 = Child(go, "Line1").AddComponent<LineRenderer>();
        bridge.line2 = Child(go, "Line2").AddComponent<LineRenderer>();
        return bridge;
    }

    /// <summary>The GUI base prefab with what its Awake reads: the HUD with its inventory button hint (ToggleInventory: key cap image, label, static animation, pad glyph image) and skill UI.</summary>
    public static GameObject GUIBasePrefab(GameObject holder)
    {
        var go = Child(holder, "GUIBase");
        var gui = Component<GUIBase>(go);
        var guiCamera = Child(go, "GUICamera").AddComponent<Camera>();
        Set(gui, "camera", guiCamera);
        gui.mainCanvas = Child(go, "MainCanvas").AddComponent<Canvas>();
        gui.questArrowAnchor = Child(go, "QuestArrowAnchor").transform;
        gui.questArrowAnchor.gameObject.AddComponent<CanvasGroup>();
        gui.worldButtonAnchor = Child(go, "WorldButtonAnchor").transform;
        gui.worldButtonAnchor.gameObject.AddComponent<CanvasGroup>();

        var hud = Component<HUDController>(Child(go, "HUD"));
        hud.canvasGroup = hud.gameObject.AddComponent<CanvasGroup>();
        hud.inventoryButton = Component<Button>(Child(hud.gameObject, "InventoryButton"));
        var hint = Component<ButtonHint>(Child(hud.inventoryButton.gameObject, "ButtonHint"));
        Set(hint, "actionId", RewiredConsts.Action.ToggleInventory);
        // The key hint: a key cap image with its label, and its static animation.
        var pcHint = Child(hint.gameObject, "PC");
        pcHint.AddComponent<RectTransform>();
        var pc = Component<ButtonHintPC>(pcHint);
        Set(pc, "animator", pcHint.AddComponent<StaticAnimation>());
        pc.image = pcHint.AddComponent<Image>();
        pc.textMesh = Component<TMPro.TextMeshProUGUI>(Child(pcHint, "Label"));
        Set(hint, "pcHint", pc);
        var gamepad = Component<ButtonHintGamepad>(Child(hint.gameObject, "Gamepad"));
        gamepad.image = gamepad.gameObject.AddComponent<Image>();
        Set(hint, "gamepadHint", gamepad);
        var skillUI = Component<SkillUI>(Child(hud.gameObject, "SkillUI"));
        Set(skillUI, "overlayCanvas", Child(skillUI.gameObject, "Overlay").AddComponent<CanvasGroup>());
        Set(skillUI, "backgroundCanvas", Child(skillUI.gameObject, "Background").AddComponent<CanvasGroup>());
        Set(skillUI, "innerCircle", Component<Image>(Child(skillUI.gameObject, "InnerCircle")));
        Set(skillUI, "timerCircle", Component<Image>(Child(skillUI.gameObject, "TimerCircle")));
        hud.skillUI = skillUI;
        gui.hUDController = hud;
        return go;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    internal static T Component<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    internal static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
