// The start: plays the Unity engine's part for Bootstrap, and no more. It builds what the scene that
// holds Bootstrap would hold (scenes are editor assets and are not in src/): the main camera, the
// Bootstrap object with the services it is given, the prefabs it instantiates and the assets it
// reads, with the plainest values the code needs and blank art. Then it runs frames through the
// engine stand-in (UnityEngine.EngineLoop) until the first scene is loaded and active, a few more,
// and quits as the engine does. The engine log (Debug.Log) goes to the console.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using static BootstrapPrefabs;

static class Program
{
    const int MaxFrames = 3000;

    static int Main()
    {
        // ---- the assets Bootstrap reads ----
        var graphics = Asset<GraphicsSettingsPreset>("ConsoleGraphicsSettings");
        var cameraPreset = Asset<CameraPreset>("ConsoleCameraPreset");
        cameraPreset.fieldOfView = 30;
        var config = Asset<GameConfigData>("GameConfig");
        config.graphicsSettings.console = config.graphicsSettings.mobile = config.graphicsSettings.tvOS = config.graphicsSettings.Switch = graphics;
        config.cameraPresets.Console = config.cameraPresets.SmallMobileDevice = config.cameraPresets.LargeMobileDevice = cameraPreset;
        config.cameraPresets.iPhoneX = config.cameraPresets.NXHandheld = config.cameraPresets.NXDocked = cameraPreset;
        config.panelSystemData = Asset<PanelSystemData>("PanelSystemData");
        config.panelSystemData.loadingIconExpansionDuration = 0.5f;
        config.panelSystemData.loadingIconUpScale = 1.2f;

        var firstScene = Asset<SceneData>("TitleSceneData");
        firstScene.sceneName = "Title";
        config.scenes.title = firstScene;
        var transition = Asset<CameraTransitionData>("FadeTransition");
        transition.color = Color.black;
        transition.duration = 0.5f;

        // ---- the prefabs: kept under an inactive holder, so they are copied but never run ----
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);
        var rewiredInputManager = RewiredInputManagerPrefab.Build(prefabs);
        // The controller glyphs in a Resources folder (blank art), which the button hints read.
        Resources.Register(typeof(ControllerGlyphs).Name, RewiredInputManagerPrefab.Glyphs(rewiredInputManager));
        var guiBase = BootstrapPrefabs.GUIBasePrefab(prefabs);
        var behaviorTreeController = Component<BehaviorTreeController>(Child(prefabs, "BehaviorTreeController"));
        Set(behaviorTreeController, "bt", behaviorTreeController.GetComponent<BehaviorTree>());
        config.behaviorTreeControllerPrefab = behaviorTreeController.gameObject;
        config.playerBehaviour = Asset<ExternalBehaviorTree>("PlayerBehaviour");
        config.companionBehaviour = Asset<ExternalBehaviorTree>("CompanionBehaviour");
        config.npcMoverBehaviour = Asset<ExternalBehaviorTree>("NPCMoverBehaviour");
        config.monsterBehaviour = Asset<ExternalBehaviorTree>("MonsterBehaviour");

        // ---- the scene: the main camera ----
        var cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.SetActive(false);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<ProCamera2D>();
        cameraObject.AddComponent<ProCamera2DShake>();
        cameraObject.AddComponent<ScreenOverlay>();

        // ---- the scene: Bootstrap and the services it is given, built inactive, then woken ----
        var root = new GameObject("Bootstrap");
        root.SetActive(false);
        var bootstrap = Component<Bootstrap>(root);
        bootstrap.bootstrapMode = true;
        bootstrap.firstScene = firstScene;
        bootstrap.transition = transition;
        bootstrap.config = config;
        bootstrap.guiBasePrefab = guiBase;
        Set(bootstrap, "rewiredInputManagerPrefab", rewiredInputManager);
        bootstrap.sceneManagementService = Component<UnitySceneManagementService>(Child(root, "SceneManagementService"));
        bootstrap.cameraService = BootstrapPrefabs.CameraService(Child(root, "CameraService"));
        bootstrap.particleSystemService = Component<ParticleSystemService>(Child(root, "ParticleSystemService"));
        Component<UnityGameObjectPoolService>(Child(root, "GameObjectPoolService"));
        var touchInput = new GameObject("TouchKitBridge");
        touchInput.SetActive(false);
        bootstrap.touchKitBridge = BootstrapPrefabs.TouchKitBridge(touchInput);
        var worldUI = new GameObject("WorldUI");
        worldUI.SetActive(false);
        bootstrap.worldUIViewController = Component<WorldUIViewController>(worldUI);

        // Loading the scene: every object wakes (Awake, OnEnable), the camera, the touch bridge and
        // the world UI before Bootstrap, whose Awake uses them; Start comes with the first frame.
        cameraObject.SetActive(true);
        touchInput.SetActive(true);
        worldUI.SetActive(true);
        root.SetActive(true);
        var framework = Contexts.sharedInstance.framework;
        Console.WriteLine("start: Bootstrap awake; the framework systems registered " + framework.sceneManagementService.value.GetType().Name
            + ", " + framework.cameraService.value.GetType().Name + " and " + framework.gameObjectPoolService.value.GetType().Name);

        string shown = "";
        while (!(SceneManager.GetActiveScene().name == firstScene.sceneName && framework.sceneTransitionEntity.isTransitionEnterEnded))
        {
            if (EngineLoop.HasQuit || Time.frameCount >= MaxFrames)
            {
                Console.Error.WriteLine("start: the first scene '" + firstScene.sceneName + "' was not shown in " + Time.frameCount + " frames");
                return 1;
            }
            EngineLoop.Frame();
            string now = TransitionState(framework.sceneTransitionEntity);
            if (now != shown) Console.WriteLine("start: frame " + Time.frameCount + ": SceneManagementServiceSystem's transition " + (shown = now) + "; active scene '" + SceneManager.GetActiveScene().name + "'");
        }
        EngineLoop.Run(10);
        Console.WriteLine("start: frame " + Time.frameCount + ": quitting");
        EngineLoop.Quit();
        Console.WriteLine("start: quit (Bootstrap.IsQuitting " + Bootstrap.IsQuitting + "); OnApplicationQuit tore the framework systems down");
        return 0;
    }

    static string TransitionState(FrameworkEntity t)
    {
        return t.isTransitionEnterEnded ? "enter ended" : t.isTransitionEnterStarted ? "enter started"
            : t.isTransitionExitEnded ? "exit ended" : t.isTransitionExitStarted ? "exit started" : "idle";
    }

    // ---- the engine's part: objects, components, assets as its deserializer leaves them ----

    static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }
}
