/*
 * Starts the game from an object that persists across scenes. Awake loads configuration into the
 * config and input contexts, builds the services, and creates the framework, game and achievement
 * systems. Start then issues the first scene command. The game systems are only created here; they
 * are set up when StartGameSystems is called, and StopGameSystems destroys the registered objects
 * before tearing them down. Each frame, Update runs the framework systems, then the game and
 * achievement systems. Logged exceptions are written to a crash folder before the process is
 * forced to crash.
 */
using UnityEngine;
using CatQuest.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using I2.Loc;
using Gardaro.Framework.FileSystem;
using UnityStandardAssets.ImageEffects;
using UnityEngine.Diagnostics;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class Bootstrap : MonoBehaviour
{
    /// <summary>
    /// When set, Start changes to firstScene with the given transition. When clear, Start sends a
    /// Bootstrap scene command for assumeScene. The ShowIf and HideIf attributes only decide which
    /// of these fields the inspector shows.
    /// </summary>
    public bool bootstrapMode;
    [ShowIf("bootstrapMode")]
    public SceneData firstScene;
    [ShowIf("bootstrapMode")]
    public CameraTransitionData transition;

    [HideIf("bootstrapMode")]
    public SceneData assumeScene;

    [BoxGroup("Config")]
    public bool forceConfig = false;

    [BoxGroup("Config"), DrawWithUnity, ShowIf("forceConfig"), LabelText("Platform")]
    public Platform forcePlatform;

    [BoxGroup("Config"), ShowIf("forceConfig"), InlineEditor(Expanded = true)]
    public GraphicsSettingsPreset graphicsSettings;

    /// <summary>
    /// The dropdown is filled by calling GetAvailableLanguages, which the attribute finds by name.
    /// </summary>
    [BoxGroup("Config"), ValueDropdown("GetAvailableLanguages")]
    public string defaultLanguage;

    [BoxGroup("Config"), ShowIf("forceConfig"), EnumToggleButtons]
    public Features features;

    [BoxGroup("InputSystemConfig")]
    public bool forceInputSystemConfig = false;

    [BoxGroup("InputSystemConfig"), ShowIf("forceInputSystemConfig")]
    public InputSystemType forceInputSystemType;

    /// <summary>
    /// When set, cameraSettings is used instead of a preset picked from screen size and aspect.
    /// </summary>
    public bool forceCamera = false;

    [BoxGroup("Camera Config"), ShowIf("forceCamera"), InlineEditor(Expanded = true)]
    public CameraPreset cameraSettings;

    [InlineEditor(InlineEditorModes.FullEditor, Expanded = true)]
    public GameConfigData config;

    public UnitySceneManagementService sceneManagementService;
    public PC2DCameraService cameraService;
    public ParticleSystemService particleSystemService;
    public GameObject guiBasePrefab;
    public WorldUIViewController worldUIViewController;
    [SerializeField]
    private GameObject rewiredInputManagerPrefab;

    public TouchKitBridge touchKitBridge;

    private Contexts contexts;
    private ConfigContext configContext;
    private InputContext inputContext;
    private FrameworkSystems frameworkSystems;
    /// <summary>
    /// Static so the static Start, Stop and query methods can reach it; it is assigned once in
    /// DoAwake.
    /// </summary>
    public static GameSystems gameSystems;
    public static AchievementSystem achievementSystem;
    public static bool IsQuitting { get; private set; }
    /// <summary>
    /// Objects that StopGameSystems destroys, after which the list is cleared; filled through
    /// RegisterObjectForTearDown.
    /// </summary>
    public static List<UnityEngine.Object> teardownObjects = new List<UnityEngine.Object>();
    
    private void Awake()
    {
        Application.quitting += () =>
        {
            IsQuitting = true;
        };

        // The log hook is added before DoAwake, so exceptions logged during setup also reach the
        // handler.
        InitializeExceptionHandler();

        DoAwake();
    }

    private void DoAwake()
    {
        // Children created below, such as the input manager and the GUI base, survive scene loads
        // together with this object.
        DontDestroyOnLoad(this.gameObject);

        contexts = Contexts.sharedInstance;
        configContext = contexts.config;
        inputContext = contexts.input;

        // Seeds Unity's random generator from the clock, so each launch gets a different seed; the
        // cast to int truncates the 64-bit tick count.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);

        // Must come before the frame rate and screen overlay lines, because those read the
        // graphics settings that LoadConfig stores.
        LoadConfig();

        Instantiate(rewiredInputManagerPrefab, transform);

        // The game object pool is taken from a child component, and the file system is chosen per
        // platform and initialized with the base path.
        var services = new Services
        {
            scene = sceneManagementService,
            camera = cameraService,
            particleSystems = particleSystemService,
            time = new UnityTimeService(),
            gameObject = GetComponentInChildren<IGameObjectPoolService>(),
            fileSystem = GetFileSystemService(Constants.Paths.BasePath)
        };

        Contexts.sharedInstance.input.SetTouchKitBridge(touchKitBridge);

        Application.targetFrameRate = configContext.graphicsSettings.value.fps;

        // The overlay is enabled only when the preset's screenOverlay value is exactly 1.
        Camera.main.GetComponent<ScreenOverlay>().enabled = configContext.graphicsSettings.value.screenOverlay == 1;

        var guiBase = Instantiate(guiBasePrefab, this.transform, false);
        contexts.gUI.SetGUIBase(guiBase.GetComponent<GUIBase>());
        contexts.gUI.SetWorldUIViewController(worldUIViewController);

        // The framework systems receive the services. ApplySystemSettings runs only after their
        // Initialize call.
        frameworkSystems = new FrameworkSystems(contexts, services);
        frameworkSystems.Initialize();

        ApplySystemSettings();
        // The game systems are only constructed here; their Initialize waits for StartGameSystems.
        gameSystems = new GameSystems(contexts);
        achievementSystem = new AchievementSystem();

		// The callback fetches saved games whatever success value it receives.
		GameServiceManager.Instance.Authenticate((success) => {
			CloudServiceManager.Instance.FetchSavedGames();
		});
    }

    private void Start()
    {
        if (bootstrapMode)
        {
			Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, firstScene, transition);
        }
        else
        {
            // The scene service is initialized here only in this branch, and the command carries
            // no transition.
            sceneManagementService.Initialize(bootstrapMode);
			Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Bootstrap, assumeScene, null);
        }
    }

    void FixedUpdate()
    {
        gameSystems.FixedUpdate();
    }

    void Update()
    {
        // Framework systems execute and clean up before the game and achievement systems update in
        // the same frame.
        frameworkSystems.Execute();
        frameworkSystems.Cleanup();
        gameSystems.Update();
        achievementSystem.Update();

        // The cheat keys act only in debug builds and only once the game systems report enabled.
        if (AreGameSystemsStarted() && Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                Cheat_LevelUp(1);
            }

            if (Input.GetKeyDown(KeyCode.F2))
            {
                Cheat_LevelUp(10);
            }

            if (Input.GetKeyDown(KeyCode.F3))
            {
                Cheat_LevelUp(100);
            }

            if (Input.GetKeyDown(KeyCode.F4))
            {
                Cheat_CompleteCurrentQuest();
            }

            if (Input.GetKeyDown(KeyCode.F5))
            {
                Cheat_KillPlayers();
            }

            if (Input.GetKeyDown(KeyCode.F6))
            {
                Cheat_UnlockKeys();
            }

            if (Input.GetKeyDown(KeyCode.F7))
            {
                Cheat_AddAllSpellsAndEquipment();
            }

            if (Input.GetKeyDown(KeyCode.F8))
            {
                Cheat_UnlockRoyalArts();
            }

            if (Input.GetKeyDown(KeyCode.F10))
            {
                Cheat_GetGold();
            }

            if (Input.GetKeyDown(KeyCode.F12))
            {
                Test_ResetAchievements();
            }
        }
    }

    private void Cheat_GetGold()
    {
        var gold = Contexts.sharedInstance.gameState.gold.value;
        // Adds 1000 gold on each press.
        Contexts.sharedInstance.gameState.ReplaceGold(gold + 1000);
    }

    private void Cheat_UnlockRoyalArts()
    {
        var gameState = Contexts.sharedInstance.gameState;
        // Sets every royal arts flag at once.
        var flags = Utils.SetRoyalArtsFlag(gameState.royalArtsFlags.value, RoyalArtsFlags.All);
        gameState.ReplaceRoyalArtsFlags(flags);
    }

    private void Cheat_UnlockKeys()
    {
        // Issues one add-key command for every key in the database.
        foreach (KeyID key in KeyDatabase.Instance.entries)
        {
            Contexts.sharedInstance.gameState.CreateAddKeyCommand(key);
        }
    }

    private void Cheat_KillPlayers()
    {
        var player0 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        // Each of players 0 and 1 takes neutral damage equal to its current health.
        Contexts.sharedInstance.combat.CreateDamage(player0, player0.stats.health.Value, DamageType.Neutral);
        Contexts.sharedInstance.combat.CreateDamage(player1, player1.stats.health.Value, DamageType.Neutral);
    }

    private void Cheat_CompleteCurrentQuest()
    {
        var quest = Contexts.sharedInstance.gameState.currentQuest.questID;

        if (quest != null)
        {
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.questCompleteChime);
            // Triggers stay off while the quest complete panel is shown and are turned back on by
            // its close callback.
            ScriptingUtils.TriggersOff();

            Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestComplete(quest.gold, quest.exp, () =>
            {
                ScriptingUtils.TriggersOn();
            });
            // The quest is completed right after the panel is requested, not when the panel
            // closes.
            Contexts.sharedInstance.quest.CompleteQuest(quest);
        }
    }

    private void OnApplicationQuit()
    {
        frameworkSystems.TearDown();
    }

    public static void StartGameSystems()
    {
        Debug.Log("[GA_DEBUG]:Bootstrap::StartGameSystems");
        gameSystems.Initialize();
        achievementSystem.Initialize();
    }

    public static bool AreGameSystemsStarted()
    {
        // Reports the game systems' enabled flag, which is what gates the cheat keys in Update.
        return gameSystems.enabled;
    }

    public static void StopGameSystems()
    {
        // Registered objects are destroyed before the game and achievement systems are torn down.
        TearDownGameObjects();
        Debug.Log("[GA_DEBUG]:Bootstrap::StopGameSystems");
        gameSystems.TearDown();
        achievementSystem.TearDown();
    }

    private void LoadConfig()
    {
        if (forceConfig)
        {
            contexts.framework.SetFeatures(features);
            configContext.SetGameConfig(config);
            configContext.SetPlatform(forcePlatform);
            configContext.SetGraphicsSettings(graphicsSettings);
        }
        else
        {
            contexts.framework.SetFeatures(Features.All);
            configContext.SetGameConfig(config);
            // The platform is set before the graphics settings because GetGraphicsSettings reads
            // the platform from the config context.
            configContext.SetPlatform(ScriptingUtils.GetPlatform());
            configContext.SetGraphicsSettings(GetGraphicsSettings());
        }

        // Without an override, iOS and Android default to touch input and every other platform to
        // console input, which reads the keyboard and gamepads.
        if (forceInputSystemConfig)
        {
            configContext.SetDefaultInputSystemType(forceInputSystemType);
            inputContext.SetInputSystemType(forceInputSystemType);
        }
        else
        {
            var platform = configContext.platform.value;
            var isMobile = platform == Platform.iOS || platform == Platform.Android;
            configContext.SetDefaultInputSystemType(isMobile ? InputSystemType.Touch : InputSystemType.Console);
            inputContext.SetInputSystemType(isMobile ? InputSystemType.Touch : InputSystemType.Console);
        }

        if (forceCamera)
        {
            configContext.SetCameraPreset(cameraSettings);
        }
        else
        {
            // Works out the screen diagonal in inches, rounded to one decimal. For example,
            // 1920x1080 at 400 dpi gives sqrt(4852800) ≈ 2202.9 / 400 ≈ 5.5. A dpi of 0 gives
            // infinity, which counts as a large device.
            float ScreenDiagInches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
            ScreenDiagInches = Mathf.Round(ScreenDiagInches * 10f) / 10f;
            var isMobile = configContext.platform.value == Platform.iOS || configContext.platform.value == Platform.Android;
            // A mobile screen counts as small only below 7.9 inches; Approximately makes a rounded
            // 7.9 count as large.
            var isSmallIphone = isMobile && !(Mathf.Approximately(ScreenDiagInches, 7.9f) || ScreenDiagInches > 7.9f);

            // An aspect of 2.1 or more is checked first, so it wins over the size test.
            var iPhoneX = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.aspect >= 2.1f;
            CameraPreset cameraPreset = null;

            if (isMobile)
            {
                if (iPhoneX) // iPhones X, Xr, Xs and Xs Max
                {
                    cameraPreset = configContext.gameConfig.value.cameraPresets.iPhoneX;
                }
                else if (isSmallIphone) // iPhones 8 and lower
                {
                    cameraPreset = configContext.gameConfig.value.cameraPresets.SmallMobileDevice;
                }
                else
                {
                    cameraPreset = configContext.gameConfig.value.cameraPresets.LargeMobileDevice;
                }
            }
            else
            {
                // Every non-mobile platform uses the Console preset.
                cameraPreset = configContext.gameConfig.value.cameraPresets.Console;
            }

            configContext.SetCameraPreset(cameraPreset);
            // Device info is logged only when the preset was picked automatically.
            DumpDeviceInfo();
        }

        // Reads cameraPreset.value.name, so both camera branches must have set a preset before
        // this line.
        Debug.LogFormat("Bootstrap::LoadConfig\nPlatform {0}\nGraphics {1}\nCameraPreset {2}\nInputSystemType {3}",
            configContext.platform.value, configContext.graphicsSettings.value.name, configContext.cameraPreset.value.name, inputContext.inputSystemType.value);
    }

    private IFileSystem GetFileSystemService(string basePath)
    {
        IFileSystem fileSystemService = null;

        // Follows the detected platform even when forceConfig sets a different one.
        switch (ScriptingUtils.GetPlatform())
        {
            case Platform.Windows:
            case Platform.MacOS:
                fileSystemService = new StandaloneFileSystem(new CQ2Serializer());
                break;
            case Platform.Android:
                fileSystemService = new AndroidFileSystem(new CQ2Serializer());
                break;
            case Platform.iOS:
                fileSystemService = new iOSFileSystem(new CQ2Serializer());
                break;
            case Platform.Switch:
                fileSystemService = new NXFileSystem(new CQ2Serializer());
                break;
            case Platform.PS4:
                fileSystemService = new PS4FileSystem(new CQ2Serializer());
                break;
            case Platform.tvOS:
                fileSystemService = new tvOSFileSystem(new CQ2Serializer());
                break;
            case Platform.XboxOne:
                fileSystemService = new XboxFileSystem(new CQ2Serializer());
                break;
            // Platforms without an implementation get a no-op file system and a warning, so the
            // services are still complete.
            default:
                Debug.LogWarningFormat("RuntimePlatform {0} has no fileSystem implementation!", Application.platform);
                fileSystemService = new NoOpFileSystem(new CQ2Serializer());
                break;
        }

        // Every branch is initialized with the base path before it is returned.
        fileSystemService.Initialize(basePath);

        return fileSystemService;
    }

    private void ApplySystemSettings()
    {
        // BGM and SFX volumes come from the saved settings held in the framework context.
        var savedSettings = Contexts.sharedInstance.framework.savedSettings.value;
        Contexts.sharedInstance.audio.ReplaceBGMVolume(savedSettings.bgmVolume);
        Contexts.sharedInstance.audio.ReplaceSFXVolume(savedSettings.sfxVolume);

        if (forceConfig)
        {
            // The inspector's default language is applied only when forceConfig is set.
            LocalizationHelper.SetLanguage(defaultLanguage);
        }
    }

    /// <summary>
    /// Supplies the language list for defaultLanguage's inspector dropdown.
    /// </summary>
    private List<string> GetAvailableLanguages() 
    {
        return LocalizationManager.GetAllLanguages();
    }

    /// <summary>
    /// Mobile, tvOS and Switch have their own presets, and every other platform falls back to the
    /// console preset.
    /// </summary>
    private GraphicsSettingsPreset GetGraphicsSettings()
    {
        var platform = Contexts.sharedInstance.config.platform.value;

        var isMobile = platform == Platform.iOS || platform == Platform.Android;
        if(isMobile)
        {
            return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.mobile;
        }
        else if(platform == Platform.tvOS)
        {
            return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.tvOS;
        }
        else if(platform == Platform.Switch)
        {
            return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.Switch;
        }
        else
        {
            return Contexts.sharedInstance.config.gameConfig.value.graphicsSettings.console;
        }
    }

    /// <summary>
    /// Sums the experience needed for each of the next `level` levels from the current one, plus 1
    /// each, and replaces the experience value with that total. For example, at level 5 with level
    /// = 2, exp = GetExpToNextLevel(5) + 1 + GetExpToNextLevel(6) + 1.
    /// </summary>
    private void Cheat_LevelUp(int level)
    {
        var exp = 0;

        for (int i = 0; i < level; i++)
        {
            exp += Formula.GetExpToNextLevel(Contexts.sharedInstance.gameState.level.value + i) + 1;
        }

        Contexts.sharedInstance.gameState.ReplaceExperience(exp);
    }

    private void Cheat_AddAllSpellsAndEquipment()
    {
        // Adds one of every equipment item, but only the spells marked as player spells.
        foreach (EquipmentItemData eq in EquipmentDatabase.Instance.entries)
        {
            Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(eq, 1);
        }

        foreach (SpellData sp in SpellDatabase.Instance.entries)
        {
            if (sp.isPlayerSpell)
            {
                Contexts.sharedInstance.gameState.CreateAddSpellCommand(sp, 1);
            }
        }
    }

    private void Test_SwapInputSystem()
    {
        InputSystemType type = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch ? InputSystemType.Console : InputSystemType.Touch;
        Contexts.sharedInstance.input.ReplaceInputSystemType(type);
    }
		
    private void Test_ZoomOut()
    {
        (Contexts.sharedInstance.framework.cameraService.value as PC2DCameraService).Test_ZoomOut();
    }

    private void Test_Crash()
    {
        string nullString = null;
        nullString.GetHashCode();
    }

	private void Test_ResetAchievements()
	{
	}
  
    #region ExceptionHandling

    private void InitializeExceptionHandler()
    {
        Application.logMessageReceived += Application_LogMessageReceived;
    }

    /// <summary>
    /// Runs only for exceptions. It writes the message and stack trace to error.log in a folder
    /// named by the current timestamp under Crashes, copies Unity's console log beside it when a
    /// path exists, and then forces a crash.
    /// </summary>
    private void Application_LogMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;

            var containingFolder = Path.Combine("Crashes", DateTime.Now.ToString("yyyy-MM-dd_HHmmss"));
            var fileWithPath = Path.Combine(containingFolder, "error.log");

            var errorData = string.Format("{0}\n{1}", condition, stackTrace);
            fileSystem.Write(fileWithPath, Encoding.UTF8.GetBytes(errorData));

            var outputLogPath = Application.consoleLogPath;
            var destination = fileSystem.GetFilePath(Path.Combine(containingFolder, "output_log.txt"));
            if (!string.IsNullOrEmpty(outputLogPath))
            {
                // Overwrites any existing copy at the destination.
                File.Copy(outputLogPath, destination, true);
            }

            UnityEngine.Diagnostics.Utils.ForceCrash(ForcedCrashCategory.FatalError);
            // A second way of forcing the crash, called after the first.
            UnityEngine.Application.ForceCrash(0);
        }
    }
    #endregion

    public static void RegisterObjectForTearDown(UnityEngine.Object obj)
    {
        // Objects registered here are destroyed by the next StopGameSystems call.
        teardownObjects.Add(obj);
    }

    private static void TearDownGameObjects()
    {
        // Unity defers destruction of each object until the end of the frame; the list itself is
        // cleared right away.
        foreach (var obj in teardownObjects)
        {
            Destroy(obj);
        }

        teardownObjects.Clear();
    }

    /// <summary>
    /// Logs the same diagonal calculation as LoadConfig, plus the screen values, camera aspect and
    /// chosen preset name.
    /// </summary>
    private void DumpDeviceInfo()
    {
        var deviceModel = SystemInfo.deviceModel;
        float ScreenDiagInches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        ScreenDiagInches = Mathf.Round(ScreenDiagInches * 10f) / 10f;

        var deviceInfoString =  "[Gardaro] ==DumpDeviceInfo==\n";
               deviceInfoString += "Device Model: " + deviceModel+"\n";
               deviceInfoString += "Device Size inches: " + ScreenDiagInches + "\n";
               deviceInfoString += "Screen.width: " + Screen.width + "\n";
               deviceInfoString += "Screen.height: " + Screen.height + "\n";
               deviceInfoString += "Screen.dpi: " + Screen.dpi + "\n";
               deviceInfoString += "Screen.safeArea: " + Screen.safeArea + "\n";
               deviceInfoString += "Camera.aspect: " + Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.aspect + "\n";
               deviceInfoString += "Selected preset: " + Contexts.sharedInstance.config.cameraPreset.value.name;
        Debug.Log(deviceInfoString);
    }
}
