using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// What a scene running the game systems holds, as Bootstrap and MainOverworld leave it: the
    /// config, the registered services, the game's fixed-update and update features started, and
    /// units spawned through their spawn command. Frame runs the engine's frame, then the time
    /// service, the fixed-update and the update systems, as Bootstrap does.
    /// </summary>
    sealed class World : IDisposable
    {
        public readonly Contexts contexts;
        public readonly GameConfigData config;
        readonly Entitas.Systems fixedUpdate, update;
        readonly string home;

        public World()
        {
            Contexts.sharedInstance = null;
            EngineLoop.Reset();
            home = Environment.GetEnvironmentVariable("HOME");
            Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "CombatTests-" + Guid.NewGuid().ToString("N")));
            contexts = Contexts.sharedInstance;

            config = ScriptableObject.CreateInstance<GameConfigData>();
            config.weaponSettings.logicalMeleeWeapon = ScriptableObject.CreateInstance<SimpleMeleeWeaponItemData>();
            config.weaponSettings.logicalRangedWeapon = ScriptableObject.CreateInstance<SimpleRangedWeaponItemData>();
            config.normalWeaponAttackRange = 1f;
            config.normalWeaponChargeRange = 2f;
            config.criticalDamageMultiplier = 1.5f;
            config.coopHealthModifier = 1.5f;
            config.normalHitStopFrames = 3;
            config.criticalHitStopFrames = 6;

            var grid = ScriptableObject.CreateInstance<WorldGridPreset>();
            grid.rows = grid.columns = 3;
            grid.cellWidth = grid.cellHeight = 20f;
            grid.center = new Vector3(-30f, -30f, 0f);
            config.worldGridPresets.mobileWorldGridPreset = grid;

            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            config.prefabs.unitViewController = UnitViewControllerPrefab(prefabs);
            unitPrefab = UnitPrefab(prefabs);
            config.prefabs.combatText = CombatTextPrefab(prefabs);
            config.prefabs.spikeTrap = SpikeTrapPrefab(prefabs);
            config.prefabs.spellViewController = Child(prefabs, "SpellViewController");
            config.prefabs.spellViewController.AddComponent<SpellViewController>();
            spellVFXPrefab = SpellVFXPrefab(prefabs);
            config.globalTurretSettings.ruinsTurretSettings.prefab = TurretPrefab(prefabs);
            config.monsterSkillCastFlashColor = ScriptableObject.CreateInstance<ColorData>();
            config.colors.noManaFlash = ScriptableObject.CreateInstance<ColorData>();
            config.noManaTextAnimation = ScriptableObject.CreateInstance<NoManaTextAnimation>();
            config.healTextAnimation = ScriptableObject.CreateInstance<DamageTextAnimation>();
            config.colors.normalHealFlash = ScriptableObject.CreateInstance<ColorData>();
            config.colors.revivingState = ScriptableObject.CreateInstance<ColorData>();
            contexts.config.SetGameConfig(config);
            contexts.framework.SetFeatures((Features)0);
            contexts.framework.SetSavedSettings(new SavedSettings());
            // The databases the game-state and quest systems read, empty.
            Resources.Register("KeyDatabase", ScriptableObject.CreateInstance<KeyDatabase>());
            Resources.Register("TriggerDatabase", ScriptableObject.CreateInstance<TriggerDatabase>());
            Resources.Register("PortalIDDatabase", ScriptableObject.CreateInstance<PortalIDDatabase>());
            Resources.Register("QuestDatabase", ScriptableObject.CreateInstance<QuestDatabase>());

            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<ProCamera2D>();
            camera.AddComponent<ProCamera2DShake>();
            var pool = new GameObject("Pool").AddComponent<UnityGameObjectPoolService>();
            pool.poolDatas = new List<UnityGameObjectPoolService.PoolData>
            {
                new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.unitViewController, initialSize = 2 },
                new UnityGameObjectPoolService.PoolData { prefab = unitPrefab, initialSize = 2 },
                new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.combatText, initialSize = 1 },
                new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.spikeTrap, initialSize = 1 },
                new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.spellViewController, initialSize = 1 },
                new UnityGameObjectPoolService.PoolData { prefab = spellVFXPrefab, initialSize = 1 },
                new UnityGameObjectPoolService.PoolData { prefab = config.globalTurretSettings.ruinsTurretSettings.prefab, initialSize = 1 },
                new UnityGameObjectPoolService.PoolData { prefab = ProjectileViewControllerPrefab(prefabs), indexByType = true, initialSize = 1 },
                new UnityGameObjectPoolService.PoolData { prefab = ProjectileViewPrefab(prefabs), indexByType = true, initialSize = 1 },
            };
            var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
            fileSystem.Initialize(Constants.Paths.BasePath);
            new ServiceRegistrationSystems(contexts, new Services
            {
                scene = new GameObject("Scene").AddComponent<UnitySceneManagementService>(),
                camera = CameraService(),
                particleSystems = new GameObject("Particles").AddComponent<ParticleSystemService>(),
                time = new UnityTimeService(),
                gameObject = pool,
                fileSystem = fileSystem
            }).Initialize();
            // As MainOverworld.Awake, before the game systems start.
            pool.InitializePools();

            // UpdateSystems' features less the view, view-logic and event ones (they need the GUI,
            // the camera rig and the editor-made behaviour trees), started as GameSystems.Initialize
            // starts them: reactive systems on, the two local players, then Initialize.
            fixedUpdate = new FixedUpdateSystems(contexts);
            update = new Entitas.Systems()
                .Add(new GameStateSystems(contexts))
                .Add(new LogicSystems(contexts))
                // From ViewSystems: the spell views, which the spell animation events cast from.
                .Add(new CreateSpellVFXSystem(contexts))
                .Add(new UpdateSpellViewControllerSystem(contexts))
                // From ViewSystems and ViewLogicSystems: the projectile views, whose triggers hit.
                .Add(new ProjectileViewSystems(contexts))
                .Add(new ProjectileViewLogicSystems(contexts))
                // ViewSystems' last step: the views of destroyed units go back to the pool.
                .Add(new DestroyUnitViewControllerSystem(contexts))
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
            }
            fixedUpdate.Initialize();
            update.Initialize();
        }

        readonly GameObject unitPrefab, spellVFXPrefab;

        /// <summary>A plain shot: one motion phase at speed 10.</summary>
        public static ProjectileLaunchParams Shot()
        {
            var motion = ScriptableObject.CreateInstance<ProjectileMotionData>();
            motion.motionPhases = new[] { new CatQuest.Projectiles.MotionPhase { speed = 10f, maxSpeed = 10f } };
            return new ProjectileLaunchParams
            {
                projectileSkinData = ScriptableObject.CreateInstance<ProjectileSkinData_Basic>(),
                projectileMotionData = motion
            };
        }

        /// <summary>A spell of one instant effect, its effect clip's collider a circle of radius 1.5.</summary>
        public SpellData Spell(SpellEffectType effectType, int value, int manaCost)
        {
            var spell = ScriptableObject.CreateInstance<SpellData>();
            spell.isPlayerSpell = true;
            spell.manaCost = manaCost;
            spell.vfx = ScriptableObject.CreateInstance<VFXData>();
            spell.vfx.prefab = spellVFXPrefab;
            spell.instantEffects.Add(new InstantEffect { effectType = effectType, value = value });
            return spell;
        }

        public UnitData Data(int health, int attack)
        {
            var data = ScriptableObject.CreateInstance<UnitData>();
            data.health = health;
            data.mana = 10;
            data.attack = attack;
            data.magic = 1;
            data.moveSpeed = 1f;
            data.hitboxSize = 0.5f;
            data.moverSize = 0.25f;
            data.attackRange = 1f;
            data.prefab = unitPrefab;
            return data;
        }

        /// <summary>As MainOverworld.Start: the player entity gets its unit and a spawn command.</summary>
        public GameEntity Player(int id, UnitData data, Vector3 position)
        {
            GameEntity e = contexts.game.GetEntityWithPlayerId(id);
            e.AddUnit(data);
            e.AddPlayerCharacter(id == 0 ? PlayerCharacter.Cat : PlayerCharacter.Dog);
            e.isMovable = true;
            e.AddSpawnCommand(1, position, Vector2.right, 0f);
            return e;
        }

        public GameEntity Monster(UnitData data, Vector3 position)
        {
            return contexts.game.CreateMonster(data, 1, position, Vector2.left, 0f);
        }

        /// <summary>
        /// The engine's part for the die state of the editor-made animator: it enters, its clip
        /// plays to the end, and its behaviour is told.
        /// </summary>
        public static void PlayDieState(GameEntity unit)
        {
            Animator animator = unit.unitViewController.value.model.animator;
            var die = animator.GetBehaviour<UnitDieAnimatorStateBehaviour>();
            animator.Play("Die");
            die.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            animator.Update(1f);
            die.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        }

        public void Frame()
        {
            EngineLoop.Frame();
            // Bootstrap runs the framework systems, the time service's among them, before the game's.
            contexts.framework.timeService.value.Execute();
            fixedUpdate.Execute();
            fixedUpdate.Cleanup();
            update.Execute();
            update.Cleanup();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", home);
        }

        GameObject UnitViewControllerPrefab(GameObject holder)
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

        GameObject UnitPrefab(GameObject holder)
        {
            var go = Child(holder, "CommonUnit_Basic");
            var unit = go.AddComponent<Unit>();
            unit.container = Child(go, "Container");
            unit.containerTransform = unit.container.transform;
            unit.animator = unit.container.AddComponent<Animator>();
            unit.skin = go.AddComponent<UnitSkin>();
            unit.bodyRenderers = new[] { unit.container.AddComponent<SpriteRenderer>() };
            unit.tinter = go.AddComponent<SpriteRendererTinter>();
            Set(unit.tinter, "renderers", unit.bodyRenderers);
            unit.animationEventHandler = unit.container.AddComponent<UnitAnimationEventHandler>();
            unit.frontLaunchPoint = Child(go, "FrontLaunchPoint").transform;
            unit.backLaunchPoint = Child(go, "BackLaunchPoint").transform;
            return go;
        }

        static GameObject CombatTextPrefab(GameObject holder)
        {
            var go = Child(holder, "CombatText");
            var text = go.AddComponent<CombatTextBehaviour>();
            text.transform = go.transform;
            text.textMesh = go.AddComponent<TMPro.TextMeshPro>();
            text.endMesh = Child(go, "End").AddComponent<TMPro.TextMeshPro>();
            return go;
        }

        static GameObject SpikeTrapPrefab(GameObject holder)
        {
            var go = Child(holder, "SpikeTrap");
            var trap = go.AddComponent<SpikeTrapBehaviour>();
            Set(trap, "collider", go.AddComponent<CircleCollider2D>());
            Set(trap, "rendererVisibility", go.AddComponent<RendererVisibility>());
            Set(trap, "animation", go.AddComponent<Animation>());
            Set(trap, "trap", Child(go, "Trap").AddComponent<SpriteRenderer>());
            Set(trap, "spikes", new SpriteRenderer[0]);
            Set(trap, "spikePositions", new Transform[0]);
            return go;
        }

        static GameObject SpellVFXPrefab(GameObject holder)
        {
            var go = Child(holder, "SpellVFX");
            var vfx = go.AddComponent<VFX>();
            vfx.animator = go.AddComponent<Animator>();
            vfx.rotateToCamera = new GameObject[0];
            vfx.animationEventHandler = go.AddComponent<SpellAnimationEventHandler>();
            vfx.spellAreaTriggerList = new List<SpellAreaTrigger>();
            var collider = go.AddComponent<CircleCollider2D>();
            collider.radius = 1.5f;
            vfx.spellCollider = collider;
            return go;
        }

        static GameObject ProjectileViewControllerPrefab(GameObject holder)
        {
            var go = Child(holder, "ProjectileViewController");
            var controller = go.AddComponent<ProjectileViewController>();
            controller.rb = go.AddComponent<Rigidbody2D>();
            controller.collider = go.AddComponent<CircleCollider2D>();
            return go;
        }

        static GameObject ProjectileViewPrefab(GameObject holder)
        {
            var go = Child(holder, "ProjectileView");
            var view = go.AddComponent<ProjectileView>();
            view.sortingGroup = go.AddComponent<UnityEngine.Rendering.SortingGroup>();
            view.containerTransform = Child(go, "Container").transform;
            view.projectileAndTrailTransform = Child(view.containerTransform.gameObject, "ProjectileAndTrail").transform;
            view.shadowTransform = Child(go, "Shadow").transform;
            view.projectile = view.projectileAndTrailTransform.gameObject.AddComponent<SpriteRenderer>();
            view.trailRenderer = view.projectileAndTrailTransform.gameObject.AddComponent<TrailRenderer>();
            view.skin = go.AddComponent<SkinnedProjectile_Basic>();
            view.skin.spriteRenderer = view.projectile;
            return go;
        }

        static GameObject TurretPrefab(GameObject holder)
        {
            var go = Child(holder, "Turret");
            go.AddComponent<Animator>();
            var turret = go.AddComponent<TurretViewController>();
            turret.projectileLaunchPoint = Child(go, "LaunchPoint").transform;
            turret.sortingGroup = go.AddComponent<UnityEngine.Rendering.SortingGroup>();
            turret.rendererVisibility = go.AddComponent<RendererVisibility>();
            return go;
        }

        static PC2DCameraService CameraService()
        {
            var go = new GameObject("CameraService");
            go.SetActive(false);
            var service = go.AddComponent<PC2DCameraService>();
            service.transitionCanvas = Child(go, "Transition").AddComponent<CanvasGroup>();
            service.transitionImage = service.transitionCanvas.gameObject.AddComponent<Image>();
            service.loadingIcon = Child(go, "Loading").AddComponent<Image>();
            Set(service, "waterMask", Child(go, "WaterMask").AddComponent<Image>());
            go.SetActive(true);
            return service;
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void AnAttackLungesAtTheMonsterAndACritThirdSwingDamagesPushesAndStopsItAndFeedsTheCat()
    {
        using (var world = new World())
        {
            world.config.criticalHitChance = 1f;
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            var monster = world.Monster(world.Data(30, 2), new Vector3(1.8f, 0f, 0f));
            world.config.meleeWeaponChargeDuration = 0.1f;
            world.Frame();
            cat.ReplaceMana(0);
            cat.ReplaceHealth(10);
            cat.passiveStats.lifeSteal.baseValue = 50;

            // The attack command leads the animator into its attack state, whose entry lunges the
            // cat at the nearest monster in charge range, up to the monster's edge (1.8 - 0.5 - 0.25).
            Animator animator = cat.unitViewController.value.model.animator;
            animator.GetBehaviour<UnitAttackAnimatorStateBehaviour>().OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            for (int i = 0; i < 10; i++)
                world.Frame();
            Assert.Equal(1.05f, cat.position.value.x, 3);

            // The attack clip's event, as the engine sends it to the model's event handler.
            EngineLoop.Send(cat.unitViewController.value.model.animationEventHandler.gameObject, "OnWeaponSwing", 3);
            world.Frame();

            // Attack 5, a crit at 1.5: 7. Half of it comes back to the cat (3), and the swing
            // regenerates one mana.
            Assert.Equal(23, monster.health.value);
            Assert.Equal(13, cat.health.value);
            Assert.Equal(1, cat.mana.value);
            Assert.Equal(6, cat.hitStop.remainingFrames);
            Assert.Equal(6, monster.hitStop.remainingFrames);
            Assert.Equal(Vector2.right, monster.knockback.direction);

            // The knockback tween moves the monster's body 0.4 away from the cat, then ends.
            for (int i = 0; i < 10; i++)
                world.Frame();
            Assert.Equal(2.2f, monster.position.value.x, 3);
            Assert.False(monster.hasKnockback);
            Assert.Empty(world.contexts.combat.GetEntities(CombatMatcher.AttackHit));
        }
    }

    [Fact]
    public void AKilledPartnerIsRevivedOutOfCombatAndBothDownIsGameOver()
    {
        using (var world = new World())
        {
            world.config.reviveCountInterval = 0.1f;
            world.config.reviveCountRequired = 2;
            world.config.outOfCombatReviveRate = 1;
            world.config.outOfCombatReviveHealthPercentage = 0.5f;
            world.config.reviveInvulDuration = 1f;
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            var dog = world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            var monster = world.Monster(world.Data(30, 2), new Vector3(5f, 0f, 0f));
            world.Frame();
            monster.ReplaceHealth(4);

            world.contexts.combat.CreateDamage(monster, dog, 25);
            world.Frame();
            Assert.Equal(0, dog.health.value);
            Assert.True(dog.isKilled);

            // Once the die clip has ended, the cat (out of combat) revives the dog at half health,
            // and the dog cannot take damage for a second.
            World.PlayDieState(dog);
            for (int i = 0; i < 20 && dog.isKilled; i++)
                world.Frame();
            Assert.False(dog.isKilled);
            Assert.Equal(10, dog.health.value);
            Assert.True(Utils.HasUnitFlag(dog.unitFlags.value, UnitFlags.CannotTakeDamage));
            for (int i = 0; i < 90; i++)
                world.Frame();
            Assert.False(Utils.HasUnitFlag(dog.unitFlags.value, UnitFlags.CannotTakeDamage));

            // Both down: game over once both die clips end; input stops and the monsters heal.
            world.contexts.combat.CreateDamage(monster, dog, 25);
            world.contexts.combat.CreateDamage(monster, cat, 25);
            world.Frame();
            World.PlayDieState(dog);
            World.PlayDieState(cat);
            world.Frame();
            Assert.True(world.contexts.gameState.gameOver.value);
            Assert.Equal(30, monster.health.value);
            // (The input systems are the framework's and do not run here, so the commands stay.)
            Assert.Contains(world.contexts.input.GetEntities(InputMatcher.InputStateCommand), c => c.inputStateCommand.state == InputState.None);

            // The game-over panel resets to the last checkpoint: both wake there at full health,
            // and when the cat's wake clip ends the game goes on.
            // (The checkpoint as a catnap saves it.)
            world.contexts.gameState.ReplaceCheckpoint(new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f), true);
            SavedGameHelper.SavePlayerProgressOnly(world.contexts.gameState);
            world.contexts.gameState.ResetGameState();
            world.Frame();
            world.Frame();
            Assert.False(cat.isKilled || dog.isKilled);
            Assert.Equal(20, cat.health.value);
            Assert.Equal(20, dog.health.value);
            Assert.Equal(2f, cat.position.value.x, 3);
            Assert.Equal(3f, dog.position.value.x, 3);
            EngineLoop.Send(cat.unitViewController.value.model.animationEventHandler.gameObject, "AnimationEvent_OnWakeAnimEnd");
            world.Frame();
            Assert.False(world.contexts.gameState.gameOver.value);
        }
    }

    [Fact]
    public void ADamageZoneHurtsThePlayerInsideOncePerIntervalUntilHeLeaves()
    {
        using (var world = new World())
        {
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            world.Frame();

            var zone = new GameObject("DamageZone");
            zone.AddComponent<CircleCollider2D>();
            var trigger = zone.AddComponent<DamageTrigger>();
            Set(trigger, "percentageDamage", 0.1f);
            Set(trigger, "damageInterval", 0.5f);
            Collider2D hitbox = cat.unitViewController.value.hitbox;

            EngineLoop.Send(zone, "OnTriggerEnter2D", hitbox);
            world.Frame();
            Assert.Equal(18, cat.health.value);
            for (int i = 0; i < 20; i++)
                world.Frame();
            Assert.Equal(18, cat.health.value);
            for (int i = 0; i < 20; i++)
                world.Frame();
            Assert.Equal(16, cat.health.value);

            EngineLoop.Send(zone, "OnTriggerExit2D", hitbox);
            for (int i = 0; i < 60; i++)
                world.Frame();
            Assert.Equal(16, cat.health.value);
            Assert.Empty(world.contexts.game.GetEntities(GameMatcher.DamageTrigger));
        }
    }

    [Fact]
    public void ASpikeTrapSpawnedForItsSpawnerRisesAtATouchAndSpikesThePlayerOnIt()
    {
        using (var world = new World())
        {
            world.config.globalSpikeTrapSettings.percentageDamageToPlayer = 0.25f;
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            world.Frame();
            // The input systems (the framework's) leave the world state once the game is playing.
            world.contexts.input.ReplaceInputState(InputState.World);

            // As SceneController.OnEnable does for each spawner in the scene.
            var spawner = new GameObject("SpikeTrapSpawner").AddComponent<SpikeTrapSpawner>();
            spawner.transform.position = new Vector3(1f, 1f, 0f);
            spawner.activateOnTouch = true;
            spawner.hideDelay = 0.5f;
            spawner.damageInterval = 1f;
            world.contexts.game.SpawnSpikeTrap(spawner);
            world.Frame();
            SpikeTrapBehaviour trap = spawner.spawnedEntity.spikeTrap.value;
            Assert.Equal(spawner.transform.position, trap.transform.position);
            Assert.False(trap.isLive);

            // Stepping on it shows the warning; the warning clip's event raises the spikes.
            Collider2D hitbox = cat.unitViewController.value.hitbox;
            EngineLoop.Send(trap.gameObject, "OnTriggerEnter2D", hitbox);
            world.Frame();
            Assert.Equal(20, cat.health.value);
            EngineLoop.Send(trap.gameObject, "ShowSpikes");
            world.Frame();
            Assert.Equal(15, cat.health.value);

            // Off the trap, the spikes go down after the hide delay.
            EngineLoop.Send(trap.gameObject, "OnTriggerExit2D", hitbox);
            for (int i = 0; i < 40; i++)
                world.Frame();
            Assert.False(trap.isLive);
            Assert.Equal(15, cat.health.value);
        }
    }

    [Fact]
    public void ASpellInTheCatsFirstSlotCostsManaAndItsCastHitDamagesTheMonsterUnderIt()
    {
        using (var world = new World())
        {
            var catData = world.Data(20, 5);
            catData.magic = 10;
            var cat = world.Player(0, catData, Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            var monster = world.Monster(world.Data(30, 2), new Vector3(0.8f, 0f, 0f));
            var spell = world.Spell(SpellEffectType.Damage, 100, 4);
            world.contexts.gameState.equippedSpells.catSpells[0] = new SpellAttained { data = spell, level = 1 };
            world.Frame();
            cat.ReplaceMana(5);

            // A spell button, as the input systems send it.
            world.contexts.combat.CreatePlayerSpellCommand(cat, 0);
            world.Frame();
            Assert.Equal(1, cat.mana.value);
            Assert.Single(world.contexts.combat.GetEntities(CombatMatcher.SpellViewController));
            // The effect the spell view took from the pool.
            VFX vfx = UnityEngine.Object.FindObjectOfType<VFX>();

            // The effect clip's events: cast, then the hit, which overlaps the spell's collider.
            EngineLoop.Send(vfx.gameObject, "SpellCast");
            EngineLoop.Send(vfx.gameObject, "SpellCastHit");
            world.Frame();
            world.Frame();
            // Magic 10 at 100 %: 10.
            Assert.Equal(20, monster.health.value);

            // Without the mana for it, the cast is refused and costs nothing.
            world.contexts.combat.CreatePlayerSpellCommand(cat, 0);
            world.Frame();
            Assert.Equal(1, cat.mana.value);
            Assert.Single(world.contexts.combat.GetEntities(CombatMatcher.SpellViewController));
            Assert.Empty(world.contexts.combat.GetEntities(CombatMatcher.SpellCommand));
        }
    }

    [Fact]
    public void ARollCarriesThePlayerItsDistanceUnhittableAndWithTheRoyalArtCastsTheRollAttack()
    {
        using (var world = new World())
        {
            world.config.rollDuration = 0.25f;
            world.config.royalArtsSettings.rollAttack = world.Spell(SpellEffectType.Damage, 100, 0);
            var catData = world.Data(20, 5);
            catData.rollDistance = 2f;
            var cat = world.Player(0, catData, Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            world.Frame();
            world.contexts.gameState.ReplaceRoyalArtsFlags(RoyalArtsFlags.RollAttack);

            // The roll button, as the input systems turn it into a command; then the animator's
            // roll state, which the command's IsRolling parameter leads to, is entered.
            cat.ReplaceRollCommand(Vector2.up, cat.stats.rollDistance.Value, Time.time + 0.25f);
            Animator animator = cat.unitViewController.value.model.animator;
            var roll = animator.GetBehaviour<UnitRollAnimatorStateBehaviour>();
            roll.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.True(cat.isRolling);
            Assert.False(cat.hasRollCommand);
            Assert.True(Utils.HasUnitFlag(cat.unitFlags.value, UnitFlags.CannotGetHit));

            world.Frame();
            Assert.Single(world.contexts.combat.GetEntities(CombatMatcher.SpellViewController));
            for (int i = 0; i < 30; i++)
                world.Frame();
            Assert.Equal(2f, cat.position.value.y, 3);
            Assert.Equal(Vector2.up, cat.facing.value);

            roll.OnStateExit(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
            Assert.False(cat.isRolling);
            Assert.True(cat.isMovable);
            Assert.False(Utils.HasUnitFlag(cat.unitFlags.value, UnitFlags.CannotGetHit));
        }
    }

    [Fact]
    public void AShooterMonstersShotFliesAtThePlayerAndHurtsHimOnContact()
    {
        using (var world = new World())
        {
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            var shooterData = world.Data(30, 2);
            shooterData.magic = 4;
            shooterData.isRanged = true;
            shooterData.attackRange = 5f;
            shooterData.projectileLaunchParams = World.Shot();
            // It faces left, at the cat.
            var shooter = world.Monster(shooterData, new Vector3(3f, 0f, 0f));
            world.Frame();
            world.Frame();

            // The shooter's attack clip event.
            EngineLoop.Send(shooter.unitViewController.value.model.animationEventHandler.gameObject, "OnWeaponSwing", 1);
            world.Frame();
            GameEntity projectile = Assert.Single(world.contexts.game.GetEntities(GameMatcher.Projectile));
            ProjectileViewController body = projectile.projectileViewController.value;
            for (int i = 0; i < 60 && body.rb.position.x > 0.5f; i++)
                world.Frame();
            Assert.InRange(body.rb.position.x, -0.5f, 0.5f);

            // The engine's trigger contact of the shot with the cat's hitbox: magic 4 at 1.0.
            EngineLoop.Send(body.gameObject, "OnTriggerEnter2D", (Collider2D)cat.unitViewController.value.hitbox);
            world.Frame();
            Assert.Equal(16, cat.health.value);
            // The shot stops colliding at once, shrinks away and its body goes back to the pool.
            Assert.False(body.collider.enabled);
            for (int i = 0; i < 30; i++)
                world.Frame();
            Assert.Empty(world.contexts.game.GetEntities(GameMatcher.Projectile));
            Assert.False(body.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AMonsterSwungToNoHealthDiesAndIsDestroyedItsViewBackInThePool()
    {
        using (var world = new World())
        {
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            var monster = world.Monster(world.Data(30, 2), new Vector3(0.8f, 0f, 0f));
            world.Frame();
            monster.ReplaceHealth(3);
            UnitViewController view = monster.unitViewController.value;

            EngineLoop.Send(cat.unitViewController.value.model.animationEventHandler.gameObject, "OnWeaponSwing", 1);
            world.Frame();
            Assert.True(monster.isKilled);
            // The next frame starts its death (this model has no death clip, so it ends at once) and
            // destroys it.
            world.Frame();
            Assert.False(view.hitbox.enabled);
            Assert.False(view.gameObject.activeSelf);
            Assert.Empty(world.contexts.game.GetEntities(GameMatcher.Monster));
        }
    }

    [Fact]
    public void ATurretShootsOnItsIntervalAndItsShotTakesAShareOfThePlayersHealth()
    {
        using (var world = new World())
        {
            world.config.globalTurretSettings.percentageDamageToPlayer = 0.25f;
            world.config.globalTurretSettings.ruinsTurretSettings.projectileLaunchParams = World.Shot();
            var cat = world.Player(0, world.Data(20, 5), Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            world.Frame();
            // The framework's scene systems keep the transition entity; no transition is running.
            world.contexts.framework.SetSceneTransition(0f);

            // A ruins turret in the scene, aiming left at the cat; the engine updates it each frame.
            var turretObject = new GameObject("Turret");
            turretObject.SetActive(false);
            turretObject.transform.position = new Vector3(3f, 0f, 0f);
            var turret = turretObject.AddComponent<TurretTrapSpawner>();
            turret.rotation = 180f;
            turret.distance = 5f;
            turret.speed = 10f;
            turret.interval = 10f;
            turretObject.SetActive(true);
            world.Frame();
            world.Frame();
            GameEntity shot = Assert.Single(world.contexts.game.GetEntities(GameMatcher.Projectile));
            ProjectileViewController body = shot.projectileViewController.value;
            for (int i = 0; i < 60 && body.rb.position.x > 0.5f; i++)
                world.Frame();
            Assert.InRange(body.rb.position.x, -0.5f, 0.5f);
            // One shot per interval.
            Assert.Single(world.contexts.game.GetEntities(GameMatcher.Projectile));

            EngineLoop.Send(body.gameObject, "OnTriggerEnter2D", (Collider2D)cat.unitViewController.value.hitbox);
            world.Frame();
            Assert.Equal(15, cat.health.value);
        }
    }

    [Fact]
    public void AnOverTimeSpellDamagesItsTargetOnEachTickOfItsDurationThenEnds()
    {
        using (var world = new World())
        {
            var catData = world.Data(20, 5);
            catData.magic = 10;
            var cat = world.Player(0, catData, Vector3.zero);
            world.Player(1, world.Data(20, 5), new Vector3(-5f, 0f, 0f));
            var monster = world.Monster(world.Data(30, 2), new Vector3(0.8f, 0f, 0f));
            // Two ticks of magic 10 at 100 % over one second.
            var spell = world.Spell(SpellEffectType.Damage, 100, 0);
            spell.overtimeEffects.Add(new OverTimeEffect { effect = spell.instantEffects[0], duration = 1f, tick = 2 });
            spell.instantEffects.Clear();
            world.contexts.gameState.equippedSpells.catSpells[0] = new SpellAttained { data = spell, level = 1 };
            world.Frame();

            world.contexts.combat.CreatePlayerSpellCommand(cat, 0);
            world.Frame();
            VFX vfx = UnityEngine.Object.FindObjectOfType<VFX>();
            EngineLoop.Send(vfx.gameObject, "SpellCastHit");
            for (int i = 0; i < 15; i++)
                world.Frame();
            Assert.Equal(30, monster.health.value);
            for (int i = 0; i < 30; i++)
                world.Frame();
            Assert.Equal(20, monster.health.value);
            for (int i = 0; i < 30; i++)
                world.Frame();
            Assert.Equal(10, monster.health.value);
            Assert.Empty(world.contexts.combat.GetEntities(CombatMatcher.SpellOverTimeEffect));
            for (int i = 0; i < 60; i++)
                world.Frame();
            Assert.Equal(10, monster.health.value);
        }
    }
}
