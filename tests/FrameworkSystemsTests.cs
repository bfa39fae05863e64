using System;
using System.Collections.Generic;
using System.IO;
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FrameworkSystemsTests
{
    [Fact]
    public void ASceneChangeCommandFadesOutLoadsAndActivatesTheSceneThenFadesIn()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        // On the stand-in's platform (WindowsPlayer) Bootstrap picks StandaloneFileSystem, which
        // roots its folder in the home directory: the test gives it a temporary one.
        string home = Environment.GetEnvironmentVariable("HOME");
        string tempHome = Path.Combine(Path.GetTempPath(), "FrameworkSystemsTests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("HOME", tempHome);
        try
        {
            var contexts = Contexts.sharedInstance;

            // What Bootstrap.LoadConfig and DoAwake set before the framework systems are built.
            var config = ScriptableObject.CreateInstance<GameConfigData>();
            config.panelSystemData = ScriptableObject.CreateInstance<PanelSystemData>();
            contexts.config.SetGameConfig(config);
            contexts.input.SetInputSystemType(InputSystemType.Console);

            var bootstrap = new GameObject("Bootstrap");
            UnityEngine.Object.DontDestroyOnLoad(bootstrap);
            var sceneService = Child(bootstrap, "Scene").AddComponent<UnitySceneManagementService>();
            var cameraService = NewCameraService(bootstrap);
            var particles = Child(bootstrap, "Particles").AddComponent<ParticleSystemService>();
            var pool = Child(bootstrap, "Pool").AddComponent<UnityGameObjectPoolService>();
            pool.poolDatas = new List<UnityGameObjectPoolService.PoolData>();
            contexts.input.SetTouchKitBridge(NewTouchKitBridge(bootstrap));
            contexts.gUI.SetGUIBase(NewGUIBase(bootstrap));

            var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
            fileSystem.Initialize(Constants.Paths.BasePath);
            var services = new Services
            {
                scene = sceneService,
                camera = cameraService,
                particleSystems = particles,
                time = new UnityTimeService(),
                gameObject = bootstrap.GetComponentInChildren<IGameObjectPoolService>(),
                fileSystem = fileSystem
            };

            var frameworkSystems = new FrameworkSystems(contexts, services);
            frameworkSystems.Initialize();
            Assert.NotNull(contexts.framework.savedSettings.value);

            // Bootstrap.Start out of bootstrap mode: the loaded scene is taken as it is.
            sceneService.Initialize(false);
            contexts.framework.CreateSceneCommand(SceneCommand.Bootstrap, Scene("Untitled"), null);

            var transition = ScriptableObject.CreateInstance<CameraTransitionData>();
            transition.duration = 0.25f;
            contexts.framework.CreateSceneCommand(SceneCommand.Change, Scene("Title"), transition);
            var sceneTransition = contexts.framework.sceneTransitionEntity;
            Assert.True(sceneTransition.isTransitionExitStarted);
            Assert.Empty(contexts.framework.GetEntities(FrameworkMatcher.SceneCommand));

            int frames = 0;
            for (; frames < 300 && !sceneTransition.isTransitionEnterEnded; frames++)
            {
                frameworkSystems.Execute();
                frameworkSystems.Cleanup();
                EngineLoop.Frame();
            }

            Assert.True(sceneTransition.isTransitionEnterEnded);
            Assert.InRange(frames, 30, 299);
            Scene active = SceneManager.GetActiveScene();
            Assert.Equal("Title", active.name);
            Assert.True(active.isLoaded);
            Assert.False(SceneManager.GetSceneByName("Untitled").IsValid());
            Assert.Equal(0f, cameraService.transitionCanvas.alpha);
            Assert.False(cameraService.transitionCanvas.gameObject.activeSelf);

            frameworkSystems.TearDown();
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", home);
            if (Directory.Exists(tempHome)) Directory.Delete(tempHome, true);
        }
    }

    static SceneData Scene(string name)
    {
        var data = ScriptableObject.CreateInstance<SceneData>();
        data.sceneName = name;
        return data;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Serialized fields are set before the object wakes, as the prefab has them.
    static PC2DCameraService NewCameraService(GameObject parent)
    {
        var go = Child(parent, "Camera");
        go.SetActive(false);
        var service = go.AddComponent<PC2DCameraService>();
        service.transitionCanvas = Child(go, "Transition").AddComponent<CanvasGroup>();
        service.transitionImage = service.transitionCanvas.gameObject.AddComponent<Image>();
        service.loadingIcon = Child(go, "Loading").AddComponent<Image>();
        typeof(PC2DCameraService).GetField("waterMask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(service, Child(go, "WaterMask").AddComponent<Image>());
        go.SetActive(true);
        return service;
    }

    static TouchKitBridge NewTouchKitBridge(GameObject parent)
    {
        var go = Child(parent, "TouchKitBridge");
        go.SetActive(false);
        var bridge = go.AddComponent<TouchKitBridge>();
        bridge.moveMarkerTransform = Child(go, "MoveMarker").transform;
        bridge.moveMarkerSprite = bridge.moveMarkerTransform.gameObject.AddComponent<SpriteRenderer>();
        bridge.targetMarkerTransform = Child(go, "TargetMarker").transform;
        bridge.targetMarkerSprite = bridge.targetMarkerTransform.gameObject.AddComponent<SpriteRenderer>();
        bridge.line1 = Child(go, "Line1").AddComponent<LineRenderer>();
        bridge.line2 = Child(go, "Line2").AddComponent<LineRenderer>();
        go.SetActive(true);
        return bridge;
    }

    // Only the skill ring that the touch scheme's teardown unhooks; the GUI itself stays asleep.
    static GUIBase NewGUIBase(GameObject parent)
    {
        var go = Child(parent, "GUIBase");
        go.SetActive(false);
        var guiBase = go.AddComponent<GUIBase>();
        guiBase.hUDController = go.AddComponent<HUDController>();
        guiBase.hUDController.skillUI = go.AddComponent<SkillUI>();
        return guiBase;
    }
}
