using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scene running the game systems, as Bootstrap and MainOverworld leave it: the config, the
/// services, the two players, and the logic systems, then of the view systems those that need no
/// GUI (the camera, which the world grid follows, and the hit effects), the AI's behaviour-tree
/// controllers, then the event systems.
/// Frame runs the engine's frame, then FixedUpdate and Update as Bootstrap does.
/// </summary>
sealed class Overworld : IDisposable
{
    public readonly Contexts contexts;
    public readonly GameConfigData config;
    readonly Entitas.Systems fixedUpdate, update;
    readonly string home;
    readonly GameObject unitPrefab;

    public Overworld()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        home = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "Overworld-" + Guid.NewGuid().ToString("N")));
        contexts = Contexts.sharedInstance;

        config = ScriptableObject.CreateInstance<GameConfigData>();
        config.weaponSettings.logicalMeleeWeapon = ScriptableObject.CreateInstance<SimpleMeleeWeaponItemData>();
        config.weaponSettings.logicalRangedWeapon = ScriptableObject.CreateInstance<SimpleRangedWeaponItemData>();
        config.normalWeaponAttackRange = 1f;
        var grid = ScriptableObject.CreateInstance<WorldGridPreset>();
        grid.rows = 10;
        grid.columns = 10;
        grid.cellWidth = 10f;
        grid.cellHeight = 10f;
        config.worldGridPresets.mobileWorldGridPreset = grid;
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        config.prefabs.unitViewController = UnitViewControllerPrefab(prefabs);
        unitPrefab = Child(prefabs, "MonsterBasic");
        var unit = unitPrefab.AddComponent<Unit>();
        unit.container = Child(unitPrefab, "Container");
        unit.containerTransform = unit.container.transform;
        unit.animator = unit.container.AddComponent<Animator>();
        unit.skin = unitPrefab.AddComponent<UnitSkin>();
        unit.bodyRenderers = new[] { unit.container.AddComponent<SpriteRenderer>() };
        unit.tinter = unitPrefab.AddComponent<SpriteRendererTinter>();
        Set(unit.tinter, "renderers", unit.bodyRenderers);
        unit.animationEventHandler = unit.container.AddComponent<UnitAnimationEventHandler>();
        config.hitVFXData = ScriptableObject.CreateInstance<VFXData>();
        config.hitVFXData.prefab = Child(prefabs, "HitVFX");
        var vfx = config.hitVFXData.prefab.AddComponent<VFX>();
        vfx.animator = vfx.gameObject.AddComponent<Animator>();
        vfx.rotateToCamera = new GameObject[0];
        // The behaviour trees are editor-made assets: here each is an empty tree of its own.
        config.behaviorTreeControllerPrefab = Child(prefabs, "BehaviorTreeController");
        var tree = config.behaviorTreeControllerPrefab.AddComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        Set(config.behaviorTreeControllerPrefab.AddComponent<BehaviorTreeController>(), "bt", tree);
        config.playerBehaviour = ScriptableObject.CreateInstance<BehaviorDesigner.Runtime.ExternalBehaviorTree>();
        config.companionBehaviour = ScriptableObject.CreateInstance<BehaviorDesigner.Runtime.ExternalBehaviorTree>();
        config.npcMoverBehaviour = ScriptableObject.CreateInstance<BehaviorDesigner.Runtime.ExternalBehaviorTree>();
        config.monsterBehaviour = ScriptableObject.CreateInstance<BehaviorDesigner.Runtime.ExternalBehaviorTree>();
        config.damageTextAnimation = ScriptableObject.CreateInstance<DamageTextAnimation>();
        config.damageTextAnimation.duration = 0.5f;
        config.damageTakenTextAnimation = ScriptableObject.CreateInstance<DamageTakenTextAnimation>();
        config.prefabs.combatText = Child(prefabs, "CombatText");
        var text = config.prefabs.combatText.AddComponent<CombatTextBehaviour>();
        text.transform = text.gameObject.transform;
        text.textMesh = text.gameObject.AddComponent<TMPro.TextMeshPro>();
        text.endMesh = Child(text.gameObject, "End").AddComponent<TMPro.TextMeshPro>();
        contexts.config.SetGameConfig(config);
        contexts.input.SetInputSystemType(InputSystemType.Console);
        // No saved game is read, and the databases the game state starts from are empty.
        contexts.framework.SetFeatures((Features)0);
        Resources.Register("KeyDatabase", ScriptableObject.CreateInstance<KeyDatabase>());
        Resources.Register("TriggerDatabase", ScriptableObject.CreateInstance<TriggerDatabase>());
        Resources.Register("PortalIDDatabase", ScriptableObject.CreateInstance<PortalIDDatabase>());
        Resources.Register("QuestDatabase", ScriptableObject.CreateInstance<QuestDatabase>());
        contexts.config.SetCameraPreset(ScriptableObject.CreateInstance<CameraPreset>());

        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.SetActive(false);
        camera.AddComponent<Camera>();
        camera.AddComponent<ProCamera2D>();
        camera.AddComponent<ProCamera2DShake>();
        var cameraService = camera.AddComponent<PC2DCameraService>();
        cameraService.transitionCanvas = Child(camera, "Transition").AddComponent<CanvasGroup>();
        Set(cameraService, "waterMask", Child(camera, "WaterMask").AddComponent<Image>());
        camera.SetActive(true);
        var pool = new GameObject("Pool").AddComponent<UnityGameObjectPoolService>();
        pool.poolDatas = new List<UnityGameObjectPoolService.PoolData>
        {
            new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.unitViewController, initialSize = 2 },
            new UnityGameObjectPoolService.PoolData { prefab = unitPrefab, initialSize = 2 },
            new UnityGameObjectPoolService.PoolData { prefab = config.hitVFXData.prefab, initialSize = 1 },
            new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.combatText, initialSize = 1 },
        };
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        new ServiceRegistrationSystems(contexts, new Services
        {
            scene = new GameObject("Scene").AddComponent<UnitySceneManagementService>(),
            camera = cameraService,
            particleSystems = new GameObject("Particles").AddComponent<ParticleSystemService>(),
            time = new UnityTimeService(),
            gameObject = pool,
            fileSystem = fileSystem
        }).Initialize();
        pool.InitializePools();

        fixedUpdate = new FixedUpdateSystems(contexts);
        update = new Entitas.Systems()
            .Add(new GameStateSystems(contexts))
            .Add(new LogicSystems(contexts))
            .Add(new CameraSystems(contexts))
            .Add(new CreateHitVFXSystem(contexts))
            .Add(new VFXSystem(contexts))
            .Add(new CombatTextSystem(contexts))
            .Add(new AIViewLogicSystems(contexts))
            .Add(new EventSystems(contexts))
            .Add(new GameCleanupSystems(contexts))
            .Add(new CombatCleanupSystems(contexts))
            .Add(new GameStateCleanupSystems(contexts))
            .Add(new MultiCleanupSystem(contexts));
        fixedUpdate.ActivateReactiveSystems();
        update.ActivateReactiveSystems();
        for (int id = 0; id < 2; id++)
        {
            var player = contexts.game.CreateEntity();
            player.AddPlayerId(id);
            player.AddCompanionAIState(null, 0, 0f, 0, 0f);
            player.isPlayerControlled = true;
            player.isAIPlayer = id == 1;
        }
        fixedUpdate.Initialize();
        update.Initialize();
    }

    public UnitData Data(int health)
    {
        var data = ScriptableObject.CreateInstance<UnitData>();
        data.health = health;
        data.mana = 10;
        data.attack = 1;
        data.magic = 1;
        data.moveSpeed = 1f;
        data.sensorRadius = 5f;
        data.aggroRadius = 3f;
        data.hitboxSize = 0.5f;
        data.prefab = unitPrefab;
        return data;
    }

    /// <summary>As MainOverworld.Start: the player entity gets its unit and a spawn command.</summary>
    public GameEntity Player(int id, Vector3 position)
    {
        GameEntity e = contexts.game.GetEntityWithPlayerId(id);
        e.AddUnit(Data(50));
        e.AddPlayerCharacter(id == 0 ? PlayerCharacter.Cat : PlayerCharacter.Dog);
        e.isMovable = true;
        e.AddSpawnCommand(1, position, Vector2.right, 0f);
        return e;
    }

    public void Frame()
    {
        EngineLoop.Frame();
        fixedUpdate.Execute();
        fixedUpdate.Cleanup();
        update.Execute();
        update.Cleanup();
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++) Frame();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("HOME", home);
    }

    static GameObject UnitViewControllerPrefab(GameObject holder)
    {
        var go = Child(holder, "UnitViewController");
        var view = go.AddComponent<UnitViewController>();
        view.transform = go.transform;
        view.rb = go.AddComponent<Rigidbody2D>();
        view.rbCollider = go.AddComponent<CircleCollider2D>();
        view.hitbox = Child(go, "Hitbox").AddComponent<CircleCollider2D>();
        var clickboxContainer = Child(go, "Clickbox");
        Set(view, "clickboxContainer", clickboxContainer.transform);
        view.clickbox = clickboxContainer.AddComponent<SphereCollider>();
        view.collectorBox = Child(go, "Collector").AddComponent<CircleCollider2D>();
        var combatSensor = Child(go, "CombatSensor");
        combatSensor.AddComponent<CircleCollider2D>();
        view.combatSensor = combatSensor.AddComponent<CombatSensor>();
        view.combatSensor.trigger = combatSensor.AddComponent<GameTrigger>();
        var aggroSensor = Child(go, "AggroSensor");
        aggroSensor.AddComponent<CircleCollider2D>();
        var aggro = aggroSensor.AddComponent<AggroSensor>();
        Set(aggro, "trigger", aggroSensor.AddComponent<GameTrigger>());
        Set(view, "aggroSensor", aggro);
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
