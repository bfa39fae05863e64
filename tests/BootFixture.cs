using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BehaviorDesigner.Runtime;
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The engine's and the editor's part for the boot and title jobs: the Bootstrap object as its scene
/// holds it (after start/Program.cs), the content of the scenes that the game loads by name (built
/// when the engine loads them), a temporary HOME for settings and saves, and frames.
/// </summary>
internal sealed class BootFixture : IDisposable
{
    readonly string previousHome;
    public readonly string Home;
    /// <summary>What each scene holds, by name: built into the scene as the engine loads it.</summary>
    public readonly Dictionary<string, Action> SceneContent = new Dictionary<string, Action>();
    public readonly GameConfigData Config;
    public readonly CameraTransitionData Transition;

    /// <summary>The localization source (the editor's I2Languages asset): three languages, and the terms the title jobs format.</summary>
    public readonly I2.Loc.LanguageSourceData Languages = new I2.Loc.LanguageSourceData
    {
        mLanguages =
        {
            new I2.Loc.LanguageData { Name = "English", Code = "en" },
            new I2.Loc.LanguageData { Name = "Japanese", Code = "ja" },
            new I2.Loc.LanguageData { Name = "Arabic", Code = "ar" },
        },
        mTerms =
        {
            new I2.Loc.TermData { Term = "Script/SAVEDGAME_SLOT_FORMAT", Languages = new[] { "Slot {0}", "スロット{0}", "{0} فتحة" } },
            new I2.Loc.TermData { Term = "Script/LEVEL_FORMAT", Languages = new[] { "Level {0}", "レベル{0}", "{0} المستوى" } },
            new I2.Loc.TermData { Term = "Script/TITLE_NEWGAME", Languages = new[] { "New Game", "ニューゲーム", "لعبة جديدة" } },
        },
    };

    public BootFixture()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        SavedGameHelper.localSavedGames = new List<SavedGame> { null, null, null };
        previousHome = Environment.GetEnvironmentVariable("HOME");
        Home = Path.Combine(Path.GetTempPath(), "BootFixture-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", Home);
        SceneManager.sceneLoaded += OnSceneLoaded;
        Exceptions.Clear();
        Application.logMessageReceived += RecordException;

        I2.Loc.LocalizationManager.Sources.Add(Languages);
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
        Resources.Register("InventoryConfig", WithAssets(ScriptableObject.CreateInstance<InventoryConfig>()));
        var graphics = Asset<GraphicsSettingsPreset>("ConsoleGraphicsSettings");
        var cameraPreset = Asset<CameraPreset>("ConsoleCameraPreset");
        // The game config with every asset it names (sounds, presets and the like) given, blank.
        Config = WithAssets(ScriptableObject.CreateInstance<GameConfigData>());
        Config.graphicsSettings.console = graphics;
        Config.cameraPresets.Console = cameraPreset;
        Config.panelSystemData = Asset<PanelSystemData>("PanelSystemData");
        // The databases in the Resources folders, empty.
        foreach (ScriptableObject database in new ScriptableObject[] {
            ScriptableObject.CreateInstance<KeyDatabase>(), ScriptableObject.CreateInstance<PortalIDDatabase>(),
            ScriptableObject.CreateInstance<TriggerDatabase>(), ScriptableObject.CreateInstance<QuestDatabase>(),
            ScriptableObject.CreateInstance<SpellDatabase>(), ScriptableObject.CreateInstance<EquipmentDatabase>() })
            Resources.Register(database.GetType().Name, database);
        Transition = Asset<CameraTransitionData>("FadeTransition");
        Transition.duration = 0.25f;
        Overworld = Scene("MainOverworld");
        Intro = Scene("Intro");
    }

    public static SceneData Scene(string name)
    {
        var scene = Asset<SceneData>(name + "SceneData");
        scene.sceneName = name;
        return scene;
    }

    /// <summary>The Bootstrap object with its services, built asleep: activating it wakes it.</summary>
    public GameObject BootstrapObject(bool bootstrapMode, SceneData scene)
    {
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);
        var guiBase = BootstrapPrefabs.GUIBasePrefab(prefabs);
        var behaviorTreeController = Child(prefabs, "BehaviorTreeController").AddComponent<BehaviorTreeController>();
        Set(behaviorTreeController, "bt", behaviorTreeController.GetComponent<BehaviorTree>());
        Config.behaviorTreeControllerPrefab = behaviorTreeController.gameObject;
        Config.playerBehaviour = Asset<ExternalBehaviorTree>("PlayerBehaviour");
        Config.companionBehaviour = Asset<ExternalBehaviorTree>("CompanionBehaviour");
        Config.npcMoverBehaviour = Asset<ExternalBehaviorTree>("NPCMoverBehaviour");
        Config.monsterBehaviour = Asset<ExternalBehaviorTree>("MonsterBehaviour");

        var cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<ProCamera2D>();
        cameraObject.AddComponent<ProCamera2DShake>();
        cameraObject.AddComponent<ScreenOverlay>();

        var root = new GameObject("Bootstrap");
        root.SetActive(false);
        var bootstrap = root.AddComponent<Bootstrap>();
        bootstrap.bootstrapMode = bootstrapMode;
        bootstrap.firstScene = bootstrap.assumeScene = scene;
        bootstrap.transition = Transition;
        bootstrap.config = Config;
        bootstrap.guiBasePrefab = guiBase;
        var rewiredInputManager = RewiredInputManagerPrefab.Build(prefabs);
        Set(bootstrap, "rewiredInputManagerPrefab", rewiredInputManager);
        Resources.Register("ControllerGlyphs", RewiredInputManagerPrefab.Glyphs(rewiredInputManager));
        bootstrap.sceneManagementService = Child(root, "SceneManagementService").AddComponent<UnitySceneManagementService>();
        bootstrap.cameraService = CameraService(Child(root, "CameraService"));
        bootstrap.particleSystemService = Child(root, "ParticleSystemService").AddComponent<ParticleSystemService>();
        Child(root, "GameObjectPoolService").AddComponent<UnityGameObjectPoolService>();
        // The controller manager with its prompt (a scene object the singleton finds).
        Wired(Child(root, "ControllerManager").AddComponent<ControllerManager>());
        // The touch bridge and the world UI wake before Bootstrap, whose Awake uses them.
        var touchInput = Child(null, "TouchKitBridge");
        touchInput.SetActive(false);
        bootstrap.touchKitBridge = BootstrapPrefabs.TouchKitBridge(touchInput);
        var worldUI = Child(null, "WorldUI");
        worldUI.SetActive(false);
        bootstrap.worldUIViewController = Wired(worldUI.AddComponent<WorldUIViewController>());
        touchInput.SetActive(true);
        worldUI.SetActive(true);
        return root;
    }

    /// <summary>The title scene's objects, once it is loaded (AddTitleScene).</summary>
    public TitleScene Title;
    public readonly SceneData Overworld;
    public readonly SceneData Intro;

    /// <summary>
    /// What the Title scene holds: TitleScene, its menu (mode menu, game menu, the slot select
    /// with its three slots) and the rest of what they reference.
    /// </summary>
    public void AddTitleScene()
    {
        SceneContent["Title"] = () =>
        {
            var root = Child(null, "Title");
            root.SetActive(false);
            var title = root.AddComponent<TitleScene>();
            Set(title, "sceneData", Overworld);
            Set(title, "transitionData", Transition);
            Set(title, "introSceneData", Intro);
            Set(title, "introTransitionData", Transition);
            var menu = Child(root, "Menu").AddComponent<TitleSceneMenuViewController>();
            var gameMenu = Child(menu.gameObject, "GameMenu").AddComponent<TitleSceneGameMenu>();
            var slotSelect = Child(gameMenu.gameObject, "SlotSelect").AddComponent<SavedGameSlotSelectViewController>();
            var slots = new List<SaveFileInfoPanel_SavedGame>();
            for (int i = 0; i < 3; i++)
                slots.Add(Wired(Child(slotSelect.gameObject, "Slot" + i).AddComponent<SaveFileInfoPanel_SavedGame>()));
            Set(slotSelect, "savedGameSlotViews", slots);
            Set(gameMenu, "savedGameSlotSelect", Wired(slotSelect));
            Set(menu, "gameMenu", Wired(gameMenu));
            Set(title, "menu", Wired(menu));
            Title = Wired(title);
            root.SetActive(true);
        };
    }

    /// <summary>From the shown title: any button, the menu's animation event, then Solo: the game menu is up.</summary>
    public void OpenGameMenu()
    {
        EngineLoop.SetMouseButton(0, true);
        Frame();
        EngineLoop.SetMouseButton(0, false);
        EngineLoop.Send(Get<TitleSceneCanvasAnimator>(Title, "canvasAnimator").gameObject, "AnimationEvent_OnMenuBecameVisible");
        Press(PlayerAction.Select);
    }

    /// <summary>A button press as the console input scheme records it from Rewired (player 0).</summary>
    public static void Press(PlayerAction action)
    {
        Contexts.sharedInstance.input.CreateInputAction(0, (int)action);
        Frame();
    }

    /// <summary>A UI action as the console input scheme hands it to the GUI (Up's negative side is Down).</summary>
    public static void UIInput(UIInputActions action)
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.ReplaceUIInput(0, action);
        Frame();
    }

    /// <summary>A saved game on the desktop file system, as an earlier run left it (before Bootstrap wakes).</summary>
    public static void SaveOnDisk(SavedGame savedGame)
    {
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        fileSystem.Serialize(savedGame.path, savedGame);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>Runs frames until the condition holds; false if it did not within the frames.</summary>
    public static bool RunUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            Frame();
        }
        return condition();
    }

    /// <summary>
    /// One frame. Bootstrap's handler for logged exceptions writes a crash log and ends the
    /// process, the test host with it: once Bootstrap is awake the handler is taken off, and the
    /// exceptions are kept in Exceptions instead.
    /// </summary>
    public static void Frame()
    {
        var bootstrap = UnityEngine.Object.FindObjectOfType<Bootstrap>();
        if (bootstrap != null)
            Application.logMessageReceived -= (Application.LogCallback)Delegate.CreateDelegate(typeof(Application.LogCallback), bootstrap, "Application_LogMessageReceived");
        EngineLoop.Frame();
    }

    public static readonly List<string> Exceptions = new List<string>();

    static void RecordException(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) Exceptions.Add(condition + "\n" + stackTrace);
    }

    /// <summary>The scene change is over: the named scene is active and the camera has faded in.</summary>
    public static bool Shown(string sceneName)
    {
        var framework = Contexts.sharedInstance.framework;
        return SceneManager.GetActiveScene().name == sceneName && framework.hasSceneTransition
            && framework.sceneTransitionEntity.isTransitionEnterEnded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!SceneContent.TryGetValue(scene.name, out Action build)) return;
        Scene active = SceneManager.GetActiveScene();
        SceneManager.SetActiveScene(scene);
        build();
        SceneManager.SetActiveScene(active);
    }

    public void Dispose()
    {
        I2.Loc.LocalizationManager.Sources.Remove(Languages);
        typeof(I2.Loc.LocalizationManager).GetField("mCurrentLanguage", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // Listeners of the language change that their scenes left behind (SetLanguage never unsubscribes).
        typeof(LocalizationHelper).GetField("OnLanguageChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // The controller manager never unsubscribes from Rewired's device events (it lives as long as the game).
        foreach (string e in new[] { "ControllerConnectedEvent", "ControllerDisconnectedEvent" })
            typeof(Rewired.ReInput).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        EngineLoop.Reset();
        Contexts.sharedInstance = null;
        Environment.SetEnvironmentVariable("HOME", previousHome);
        if (Directory.Exists(Home)) Directory.Delete(Home, true);
    }

    /// <summary>The camera service (start/BootstrapPrefabs.cs), with the camera pan controller the overworld's camera uses.</summary>
    static PC2DCameraService CameraService(GameObject go)
    {
        var service = BootstrapPrefabs.CameraService(go);
        var pan = Child(go, "CameraPan").AddComponent<CameraPanController>();
        Set(pan, "limits", new Rect(0f, 0f, 100f, 100f));
        Set(service, "cameraPanController", pan);
        return service;
    }

    // ---- objects as the editor leaves them ----

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A component as a prefab holds it: each reference to a component or object that is still
    /// unset given a child object of its own, wired the same way, as the editor links them. Build
    /// it under an asleep parent.
    /// </summary>
    public static T Wired<T>(T component, int depth = 0) where T : Component
    {
        if (depth > 6) return component;
        for (Type t = component.GetType(); t != null && t.Assembly != typeof(UnityEngine.Object).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                if (f.GetValue(component) as UnityEngine.Object != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(GameObject))
                    f.SetValue(component, Child(component.gameObject, f.Name));
                else if (ft == typeof(Transform) || ft == typeof(RectTransform))
                    f.SetValue(component, Child(component.gameObject, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    f.SetValue(component, Wired(Child(component.gameObject, f.Name).AddComponent(ft), depth + 1));
                else if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.IsGenericTypeDefinition)
                    f.SetValue(component, ScriptableObject.CreateInstance(ft));
            }
        }
        return component;
    }

    public static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// An asset as the editor holds it: each asset it names (such as a sound) that is still unset,
    /// here and in its [Serializable] parts, given a blank one.
    /// </summary>
    public static T WithAssets<T>(T target, int depth = 0)
    {
        if (depth > 7) return target;
        for (Type t = target.GetType(); t != null && t.Assembly != typeof(UnityEngine.Object).Assembly && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(target);
                if (value == null && typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract)
                    f.SetValue(target, ScriptableObject.CreateInstance(ft));
                else if (value != null && !(value is UnityEngine.Object) && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false))
                    WithAssets(value, depth + 1);
            }
        }
        return target;
    }
}
