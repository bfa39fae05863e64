using System;
using System.Collections.Generic;
using System.Linq;
using CatQuest.Data;
using Gardaro.NativePlugins;
using HutongGames.PlayMaker;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The overworld as the game reaches it: the Bootstrap object of BootFixture in bootstrap mode,
/// whose first scene, Overworld, holds MainOverworld (spawn points, the heroes' unit data, a first
/// quest) and the SceneController with its containers; plus the editor content that the GUI
/// prefab, the pools and Resources hold (pooled prefabs, the inventory and upgrade panels, the
/// panel collection, a world-grid preset, the NativePluginsSettings asset). MainOverworld.Awake
/// starts GameSystems whole; Bootstrap's Update and FixedUpdate run it on EngineLoop frames.
/// Nothing here runs a system: content is set before Start, then frames and input go in.
/// </summary>
internal sealed partial class GameFixture : IDisposable
{
    public readonly BootFixture Boot;
    public readonly GameConfigData Config;
    public readonly UnitData CatData, DogData;
    public readonly QuestID FirstQuest;
    public readonly QuestDatabase Quests;
    /// <summary>The overworld scene's objects, once it is loaded.</summary>
    public GameObject Scene;
    public MainOverworld MainOverworld;
    public SceneController SceneController;
    public PlayMakerFSM FirstQuestMachine;
    /// <summary>More of the overworld scene's content (spawners, triggers, quests), built with it.</summary>
    public readonly List<Action<GameObject>> SceneObjects = new List<Action<GameObject>>();
    public readonly Vector3 CatSpawn = new Vector3(35f, 35f, 0f), DogSpawn = new Vector3(34f, 35f, 0f);
    readonly GameObject prefabs;
    readonly List<UnityGameObjectPoolService.PoolData> pools = new List<UnityGameObjectPoolService.PoolData>();
    public readonly GameObject UnitPrefab, SpellVFXPrefab;

    public GameFixture()
    {
        Boot = new BootFixture();
        Config = Boot.Config;
        prefabs = new GameObject("EditorPrefabs");
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);

        // Pooled prefabs (the pool service's list in the Bootstrap scene).
        Config.prefabs.unitViewController = Pooled(UnitViewControllerPrefab());
        UnitPrefab = Pooled(UnitModelPrefab());
        Config.prefabs.tracker = Pooled(Prefab<TargetTrackerViewController>("Tracker"), true);
        Config.prefabs.combatText = Pooled(Prefab<CombatTextBehaviour>("CombatText"));
        // The damage numbers' animations (the config names them by their abstract base, so WithAssets left them out).
        Config.damageTextAnimation = Config.strongDamageTextAnimation = Config.weakDamageTextAnimation = Config.shieldedDamageTextAnimation = BootFixture.Asset<DamageTextAnimation>("DamageText");
        Config.damageTakenTextAnimation = BootFixture.Asset<DamageTakenTextAnimation>("DamageTakenText");
        Config.prefabs.attackTell = Pooled(Prefab<AttackTell>("AttackTell"));
        Config.prefabs.worldButton = Pooled(Prefab<WorldUIButtonViewController>("WorldButton"));
        Config.prefabs.reviveBar = Pooled(Prefab<WorldUIReviveBarViewController>("ReviveBar"));
        Config.prefabs.healthBar = Pooled(Prefab<WorldUIHealthBarViewController>("HealthBar"));
        Config.prefabs.playerArrow = Pooled(Prefab<WorldUIPlayerArrrowViewController>("PlayerArrow"));
        Config.prefabs.reviveCircle = Pooled(Prefab<WorldUIReviveCircleViewController>("ReviveCircle"));
        foreach (string clip in new[] { "reviveCircleIn", "reviveCircleOut" })
            BootFixture.Set(Config.prefabs.reviveCircle.GetComponent<WorldUIReviveCircleViewController>(), clip, new AnimationClip { name = clip });
        Config.prefabs.gold = Pooled(CollectiblePrefab("Gold", Collectible.CollectibleType.GOLD));
        Config.prefabs.exp = Pooled(CollectiblePrefab("Exp", Collectible.CollectibleType.EXP));
        Config.prefabs.spellViewController = Pooled(Prefab<SpellViewController>("SpellViewController"));
        Config.prefabs.caveChest = Pooled(Prefab<ChestViewController>("CaveChest"));
        SpellVFXPrefab = Pooled(SpellVFX());
        Config.prefabs.spikeTrap = Pooled(SpikeTrapPrefab());
        Config.globalTurretSettings.ruinsTurretSettings.prefab = Pooled(TurretPrefab());
        Pooled(ProjectileViewControllerPrefab(), true);
        Pooled(ProjectileViewPrefab(), true);
        Pooled(Prefab<WorldUIEmojiViewController>("Emoji"), true);
        // The map icons, each with a blank sprite of its own.
        var metaIcon = Pooled(Prefab<WorldUIMetaIconViewController>("MetaIcon"), true).GetComponent<WorldUIMetaIconViewController>();
        foreach (string sprite in new[] { "mainQuestAvailable", "sideQuestAvailable", "new", "inProgress", "bookKeeper" })
            BootFixture.Set(metaIcon, sprite, Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero));
        Pooled(Prefab<WorldUIQuestObjectiveViewController>("QuestObjective"), true);
        Config.prefabs.fullscreenImagePanelPrefab = Prefab<FullscreenImagePanel>("FullscreenImagePanel");
        // The config's effects (hit, death, heal, level-up and the like) share one blank effect
        // prefab; the other combat texts' animations are damage ones; each runs half a second.
        GameObject vfxPrefab = Pooled(VFXPrefab("HitVFX"));
        Config.noManaTextAnimation = BootFixture.Asset<NoManaTextAnimation>("NoMana");
        foreach (var field in typeof(GameConfigData).GetFields())
            if (field.GetValue(Config) is VFXData vfx) vfx.prefab = vfxPrefab;
            else if (field.FieldType == typeof(CombatTextAnimation))
            {
                var text = (CombatTextAnimation)field.GetValue(Config) ?? BootFixture.Asset<DamageTextAnimation>(field.Name);
                text.duration = 0.5f;
                field.SetValue(Config, text);
            }

        var inventory = InventoryConfig.Instance;
        inventory.inventoryViewControllerPrefab = Prefab<InventoryViewControllerV2>("Inventory");
        var bindings = inventory.inventoryViewControllerPrefab.GetComponentInChildren<ButtonBindingsViewController>(true);
        BootFixture.Set(bindings, "listItemPrefab", Prefab<ButtonBindingsListItem>("BindingsListItem"));
        bindings.blackBackgroundCanvasGroup.gameObject.AddComponent<Canvas>();
        inventory.upgradePanelViewControllerPrefab = Prefab<UpgradePanelViewControllerV2>("UpgradePanel");
        foreach (PagerViewController pager in inventory.inventoryViewControllerPrefab.GetComponentsInChildren<PagerViewController>(true))
            BootFixture.Get<GameObject>(pager, "pageIndicatorPrefab").AddComponent<UnityEngine.UI.Image>();
        foreach (CharacterSpellSlotsViewController slots in inventory.inventoryViewControllerPrefab.GetComponentsInChildren<CharacterSpellSlotsViewController>(true))
            BootFixture.Set(slots, "slots", Enumerable.Range(0, 4).Select(i => BootFixture.Wired(BootFixture.Child(slots.gameObject, "Slot" + i).AddComponent<SpellSlot>())).ToArray());
        InventoryParts(inventory.inventoryViewControllerPrefab, inventory.upgradePanelViewControllerPrefab);

        var grid = Config.worldGridPresets.mobileWorldGridPreset;
        grid.rows = grid.columns = 10;
        grid.cellWidth = grid.cellHeight = 10f;

        // The plugins' settings: the Steam achievements in the order the achievement system indexes them.
        var plugins = BootFixture.Asset<NativePluginsSettings>("NativePluginsSettings");
        foreach (string name in new[] { "Kinghood", "DungeonMaster", "FurriendOfThePeople", "PawsTogether", "ArcanePaws", "FashionistaTails", "TheLupusEmpire", "CatventureBegins", "RoyalFur" })
            plugins.GameServices.SteamAchievements.Add(new SteamAchievement { APIName = "ACH_" + name });
        Resources.Register(typeof(NativePluginsSettings).Name, plugins);

        CatData = Data("Cat", 50);
        DogData = Data("Dog", 50);
        CatData.prefab = DogData.prefab = Pooled(HeroModelPrefab());
        Config.catUnitData = CatData;
        Config.dogUnitData = DogData;
        Config.weaponSettings.logicalMeleeWeapon = ScriptableObject.CreateInstance<SimpleMeleeWeaponItemData>();
        Config.weaponSettings.logicalRangedWeapon = ScriptableObject.CreateInstance<SimpleRangedWeaponItemData>();
        Config.normalWeaponAttackRange = 1f;
        Config.normalWeaponChargeRange = 2f;
        // The basic monsters' animator controller: its attack clip's hit comes halfway through.
        var attack = new AnimationClip { name = "Attack", events = new[] { new AnimationEvent { functionName = "OnAttackAnimationHit", time = 0.5f } } };
        Config.monsterAnimatorControllers.basic = new RuntimeAnimatorController { animationClips = new[] { attack } };
        Config.scenes.mainOverworld = Boot.Overworld;

        Quests = Resources.Load<QuestDatabase>("QuestDatabase");
        FirstQuest = BootFixture.Asset<QuestID>("MainQuest_001");
        FirstQuest.Guid = FirstQuest.name;
        FirstQuest.isMainQuest = true;
        Quests.entries.Add(FirstQuest);

        Boot.SceneContent["MainOverworld"] = BuildOverworld;
    }

    /// <summary>A unit's data as the editor makes it, with the pooled model prefab.</summary>
    public UnitData Data(string name, int health, int attack = 5)
    {
        var data = BootFixture.WithAssets(BootFixture.Asset<UnitData>(name));
        data.name = name;
        data.health = health;
        data.mana = 10;
        data.attack = attack;
        data.magic = 1;
        data.moveSpeed = 1f;
        data.sensorRadius = 5f;
        data.aggroRadius = 3f;
        data.hitboxSize = 0.5f;
        data.moverSize = 0.25f;
        data.attackRange = 1f;
        data.prefab = UnitPrefab;
        return data;
    }

    void BuildOverworld()
    {
        Scene = BootFixture.Child(null, "Overworld");
        Scene.SetActive(false);
        MainOverworld = Scene.AddComponent<MainOverworld>();
        MainOverworld.p1SpawnPoint = BootFixture.Child(Scene, "P1Spawn").transform;
        MainOverworld.p1SpawnPoint.position = CatSpawn;
        MainOverworld.p2SpawnPoint = BootFixture.Child(Scene, "P2Spawn").transform;
        MainOverworld.p2SpawnPoint.position = DogSpawn;
        MainOverworld.p1UnitData = CatData;
        MainOverworld.p2UnitData = DogData;
        MainOverworld.firstMainQuest = FirstQuest;
        // The scene's controller with its containers; the first quest's machine in the quests'.
        SceneController = BootFixture.Wired(Scene.AddComponent<SceneController>());
        BootFixture.Set(SceneController, "sceneData", Boot.Overworld);
        BootFixture.Set(SceneController, "p1SpawnPoint", MainOverworld.p1SpawnPoint);
        BootFixture.Set(SceneController, "p2SpawnPoint", MainOverworld.p2SpawnPoint);
        FirstQuestMachine = Quest(FirstQuest, ("Start", new FsmStateAction[0]));
        foreach (Action<GameObject> build in SceneObjects) build(Scene);
        Scene.SetActive(true);
    }

    /// <summary>
    /// A spawner as the editor places it in the overworld, added to the loaded scene; its monsters
    /// once the world grid has activated it and they have their views.
    /// </summary>
    public GameEntity[] Spawn(UnitData data, Vector3 position, int count = 1, int level = 1)
    {
        var go = BootFixture.Child(Scene, data.name + "Spawner");
        go.transform.position = position;
        var spawner = go.AddComponent<UnitSpawner>();
        spawner.unit = data;
        spawner.level = level;
        spawner.count = count;
        spawner.respawn = false;
        GameEntity[] monsters = null;
        BootFixture.RunUntil(() => (monsters = Contexts.sharedInstance.game.GetEntities(GameMatcher.AllOf(GameMatcher.SpawnerRef, GameMatcher.UnitViewController, GameMatcher.Active))
            .Where(m => m.spawnerRef.value.spawner.link == spawner).ToArray()).Length == count, 60);
        return monsters;
    }

    /// <summary>A player spell of one instant effect, its effect clip's collider a circle of radius 1.5.</summary>
    public SpellData Spell(string name, SpellEffectType effectType, int value, int manaCost)
    {
        var spell = BootFixture.Asset<SpellData>(name);
        spell.isPlayerSpell = true;
        spell.manaCost = manaCost;
        spell.vfx = BootFixture.Asset<VFXData>(name + "VFX");
        spell.vfx.prefab = SpellVFXPrefab;
        spell.instantEffects.Add(new InstantEffect { effectType = effectType, value = value });
        return spell;
    }

    // ---- the engine's animator: the editor-made states, entered and played as the engine does ----

    /// <summary>The unit's animator enters the state whose behaviour is T: the behaviour's OnStateEnter.</summary>
    public static T Enter<T>(GameEntity unit, string state) where T : StateMachineBehaviour
    {
        Animator animator = unit.unitViewController.value.model.animator;
        animator.Play(state);
        var behaviour = animator.GetBehaviour<T>();
        behaviour.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        return behaviour;
    }

    /// <summary>The state's clip plays to its end (OnStateUpdate at normalized time 1), then the state is left.</summary>
    public static void PlayToEnd<T>(GameEntity unit) where T : StateMachineBehaviour
    {
        Animator animator = unit.unitViewController.value.model.animator;
        var behaviour = animator.GetBehaviour<T>();
        animator.Update(1f - animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        behaviour.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        behaviour.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
    }

    /// <summary>An animation event of the unit's current clip, as the engine sends it to the model's event handler.</summary>
    public static void AnimationEvent(GameEntity unit, string name, params object[] args)
    {
        EngineLoop.Send(unit.unitViewController.value.model.animationEventHandler.gameObject, name, args);
    }

    /// <summary>
    /// A quest's controller in the scene's quests container, with its machine as PlayMaker's
    /// editor makes it: the named states, each with its actions, and the first one to start in.
    /// </summary>
    public PlayMakerFSM Quest(QuestID quest, params (string name, FsmStateAction[] actions)[] states)
    {
        var questObject = BootFixture.Child(BootFixture.Get<GameObject>(SceneController, "questsContainer"), quest.name);
        var controller = questObject.AddComponent<QuestController>();
        controller.questID = quest;
        controller.fsm = questObject.GetComponent<PlayMakerFSM>();
        return Graph(controller.fsm, states.Select(s => State(s.name, s.actions)).ToArray());
    }

    /// <summary>
    /// Boots into the overworld and plays the engine's part of the wake-up: the scene is shown,
    /// the camera pan ends, the cat's wake clip ends; then the heroes are in the world's input.
    /// </summary>
    public GameFixture Start()
    {
        Launch(Boot.Overworld);
        return Wake();
    }

    /// <summary>Wakes the Bootstrap object, with the pools and the GUI prefab's HUD and panels, into the first scene.</summary>
    void Launch(SceneData firstScene)
    {
        GameObject root = Boot.BootstrapObject(true, firstScene);
        var bootstrap = root.GetComponent<Bootstrap>();
        root.GetComponentInChildren<UnityGameObjectPoolService>(true).poolDatas = pools;
        var gui = bootstrap.guiBasePrefab.GetComponent<GUIBase>();
        gui.mainCanvas.worldCamera = BootFixture.Get<Camera>(gui, "camera");
        HUDController hud = BootFixture.Wired(gui.hUDController);
        hud.aiHPBar.gameObject.AddComponent<CanvasGroup>();
        hud.player1WorldPanel.gameObject.AddComponent<CanvasGroup>();
        hud.player2WorldPanel.gameObject.AddComponent<CanvasGroup>();
        gui.panelCollection = BootFixture.Wired(BootFixture.Child(gui.gameObject, "Panels").AddComponent<MasterPanelViewController>());
        gui.panelCollection.blackMask.gameObject.AddComponent<Canvas>();
        PanelParts(gui.panelCollection);
        root.SetActive(true);
    }

    /// <summary>Once the game goes to the overworld: the wake-up of Start.</summary>
    public GameFixture Wake()
    {
        if (!BootFixture.RunUntil(() => BootFixture.Shown("MainOverworld")))
            throw new InvalidOperationException("the overworld was not shown: " + string.Join("\n", BootFixture.Exceptions));
        // The camera pans down to its end height; then the cat's wake clip ends.
        Transform camera = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.transform;
        BootFixture.RunUntil(() => Mathf.Approximately(camera.localPosition.z, MainOverworld.cameraEndZ));
        BootFixture.Frame();
        EngineLoop.Send(Cat.unitViewController.value.model.animationEventHandler.gameObject, "AnimationEvent_OnWakeAnimEnd");
        if (!BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60))
            throw new InvalidOperationException("the heroes never woke: " + string.Join("\n", BootFixture.Exceptions));
        return this;
    }

    public static GameEntity Cat { get { return Contexts.sharedInstance.game.GetEntityWithPlayerId(0); } }
    public static GameEntity Dog { get { return Contexts.sharedInstance.game.GetEntityWithPlayerId(1); } }

    // ---- input as a player gives it ----

    /// <summary>Player 0 presses the action's button for a frame, then lets go.</summary>
    public static void Press(PlayerAction action, int playerId = 0)
    {
        Player player = ReInput.players.GetPlayer(playerId);
        player.SetButton((int)action, true);
        BootFixture.Frame();
        player.SetButton((int)action, false);
        BootFixture.Frame();
    }

    /// <summary>The pad's button (an element id of its type) pressed for a frame, then let go, and a frame.</summary>
    public static void Press(Joystick pad, int button)
    {
        pad.SetButton(button, true);
        BootFixture.Frame();
        pad.SetButton(button, false);
        BootFixture.Frame();
    }

    /// <summary>A key pressed for a frame, then let go, and a few frames.</summary>
    public static void Key(KeyCode key)
    {
        EngineLoop.SetKey(key, true);
        BootFixture.Frame();
        EngineLoop.SetKey(key, false);
        Frames(3);
    }

    /// <summary>A left click of the mouse: pressed for a frame, then let go.</summary>
    public static void Click()
    {
        EngineLoop.SetMouseButton(0, true);
        BootFixture.Frame();
        EngineLoop.SetMouseButton(0, false);
    }

    /// <summary>A left click on the button: the engine's left mouse button pressed for a frame, the pointer events as the engine's event system sends them, and a few frames.</summary>
    public static void Click(Component button)
    {
        Click();
        var data = new PointerEventData(null) { button = PointerEventData.InputButton.Left };
        foreach (var h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (var h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        foreach (var h in button.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        Frames(3);
    }

    /// <summary>Player 0 holds the move stick at the direction for the frames, then lets go.</summary>
    public static void Move(Vector2 direction, int frames, int playerId = 0)
    {
        Player player = ReInput.players.GetPlayer(playerId);
        player.SetAxis((int)PlayerAction.MoveHorizontal, direction.x);
        player.SetAxis((int)PlayerAction.MoveVertical, direction.y);
        Frames(frames);
        player.SetAxis((int)PlayerAction.MoveHorizontal, 0f);
        player.SetAxis((int)PlayerAction.MoveVertical, 0f);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) BootFixture.Frame();
    }

    public void Dispose()
    {
        // The game's systems end as on the way back to the title (the achievement system's
        // listener is static), and the quest-time changes go (the next game's load clears them).
        if (Bootstrap.gameSystems != null && Bootstrap.AreGameSystemsStarted()) Bootstrap.StopGameSystems();
        GameStateUndo.Changes.Clear();
        Boot.Dispose();
    }

    // ---- prefabs as the editor holds them ----

    public GameObject Pooled(GameObject prefab, bool indexByType = false)
    {
        pools.Add(new UnityGameObjectPoolService.PoolData { prefab = prefab, initialSize = 1, indexByType = indexByType });
        return prefab;
    }

    /// <summary>A prefab holding the component, each reference it names given an object of its own.</summary>
    public GameObject Prefab<T>(string name, params Type[] besides) where T : Component
    {
        GameObject go = BootFixture.Child(prefabs, name);
        foreach (Type type in besides) go.AddComponent(type);
        BootFixture.Wired(go.AddComponent<T>());
        foreach (UnityEngine.UI.ScrollRect scrollRect in go.GetComponentsInChildren<UnityEngine.UI.ScrollRect>(true))
            scrollRect.content = BootFixture.Child(scrollRect.gameObject, "Content").GetComponent<RectTransform>();
        return go;
    }

    /// <summary>The heroes' model: the basic one with the humanoid rig's skin, for the items' skins.</summary>
    GameObject HeroModelPrefab()
    {
        GameObject hero = UnitModelPrefab();
        hero.name = "Hero";
        hero.GetComponent<Unit>().skin = BootFixture.Wired(hero.AddComponent<UnitSkin_Humanoid>());
        return hero;
    }

    GameObject VFXPrefab(string name)
    {
        var go = BootFixture.Child(prefabs, name);
        var vfx = go.AddComponent<VFX>();
        vfx.animator = go.AddComponent<Animator>();
        return go;
    }

    GameObject UnitViewControllerPrefab()
    {
        var go = BootFixture.Child(prefabs, "UnitViewController");
        var view = go.AddComponent<UnitViewController>();
        view.transform = go.transform;
        view.rb = go.AddComponent<Rigidbody2D>();
        view.rbCollider = go.AddComponent<CircleCollider2D>();
        view.hitbox = BootFixture.Child(go, "Hitbox").AddComponent<CircleCollider2D>();
        var clickboxContainer = BootFixture.Child(go, "Clickbox");
        BootFixture.Set(view, "clickboxContainer", clickboxContainer.transform);
        view.clickbox = clickboxContainer.AddComponent<SphereCollider>();
        view.collectorBox = BootFixture.Child(go, "Collector").AddComponent<CircleCollider2D>();
        view.collectorBox.gameObject.layer = Constants.Layer.Collector;
        var combatSensor = BootFixture.Child(go, "CombatSensor");
        combatSensor.AddComponent<CircleCollider2D>();
        view.combatSensor = combatSensor.AddComponent<CombatSensor>();
        view.combatSensor.trigger = combatSensor.AddComponent<GameTrigger>();
        var aggroSensor = BootFixture.Child(go, "AggroSensor");
        aggroSensor.AddComponent<CircleCollider2D>();
        var aggro = aggroSensor.AddComponent<AggroSensor>();
        BootFixture.Set(aggro, "trigger", aggroSensor.AddComponent<GameTrigger>());
        BootFixture.Set(view, "aggroSensor", aggro);
        return go;
    }

    GameObject UnitModelPrefab()
    {
        var go = BootFixture.Child(prefabs, "CommonUnit_Basic");
        var unit = go.AddComponent<Unit>();
        unit.container = BootFixture.Child(go, "Container");
        unit.containerTransform = unit.container.transform;
        unit.animator = unit.container.AddComponent<Animator>();
        unit.skin = go.AddComponent<UnitSkin>();
        unit.bodyRenderers = new[] { unit.container.AddComponent<SpriteRenderer>() };
        unit.tinter = go.AddComponent<SpriteRendererTinter>();
        BootFixture.Set(unit.tinter, "renderers", unit.bodyRenderers);
        unit.animationEventHandler = unit.container.AddComponent<UnitAnimationEventHandler>();
        unit.frontLaunchPoint = BootFixture.Child(go, "FrontLaunchPoint").transform;
        unit.backLaunchPoint = BootFixture.Child(go, "BackLaunchPoint").transform;
        return go;
    }

    GameObject SpellVFX()
    {
        var go = BootFixture.Child(prefabs, "SpellVFX");
        var vfx = go.AddComponent<VFX>();
        vfx.animator = go.AddComponent<Animator>();
        vfx.animationEventHandler = go.AddComponent<SpellAnimationEventHandler>();
        var collider = go.AddComponent<CircleCollider2D>();
        collider.radius = 1.5f;
        vfx.spellCollider = collider;
        return go;
    }

    GameObject SpikeTrapPrefab()
    {
        var go = BootFixture.Child(prefabs, "SpikeTrap");
        var trap = go.AddComponent<SpikeTrapBehaviour>();
        BootFixture.Set(trap, "collider", go.AddComponent<CircleCollider2D>());
        BootFixture.Set(trap, "rendererVisibility", go.AddComponent<RendererVisibility>());
        BootFixture.Set(trap, "animation", go.AddComponent<Animation>());
        BootFixture.Set(trap, "trap", BootFixture.Child(go, "Trap").AddComponent<SpriteRenderer>());
        return go;
    }

    GameObject ProjectileViewControllerPrefab()
    {
        var go = BootFixture.Child(prefabs, "ProjectileViewController");
        var controller = go.AddComponent<ProjectileViewController>();
        controller.rb = go.AddComponent<Rigidbody2D>();
        controller.collider = go.AddComponent<CircleCollider2D>();
        return go;
    }

    GameObject ProjectileViewPrefab()
    {
        var go = BootFixture.Child(prefabs, "ProjectileView");
        var view = go.AddComponent<ProjectileView>();
        view.sortingGroup = go.AddComponent<UnityEngine.Rendering.SortingGroup>();
        view.containerTransform = BootFixture.Child(go, "Container").transform;
        view.projectileAndTrailTransform = BootFixture.Child(view.containerTransform.gameObject, "ProjectileAndTrail").transform;
        view.shadowTransform = BootFixture.Child(go, "Shadow").transform;
        view.projectile = view.projectileAndTrailTransform.gameObject.AddComponent<SpriteRenderer>();
        view.trailRenderer = view.projectileAndTrailTransform.gameObject.AddComponent<TrailRenderer>();
        view.skin = go.AddComponent<SkinnedProjectile_Basic>();
        view.skin.spriteRenderer = view.projectile;
        return go;
    }

    GameObject TurretPrefab()
    {
        var go = BootFixture.Child(prefabs, "Turret");
        go.AddComponent<Animator>();
        var turret = go.AddComponent<TurretViewController>();
        turret.projectileLaunchPoint = BootFixture.Child(go, "LaunchPoint").transform;
        turret.sortingGroup = go.AddComponent<UnityEngine.Rendering.SortingGroup>();
        turret.rendererVisibility = go.AddComponent<RendererVisibility>();
        return go;
    }
}
