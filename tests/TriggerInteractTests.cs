using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class TriggerInteractTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // A hero's body in the scene: the unit view (linked to the entity, as its Initialize links it)
    // and a collider under it that walks into triggers.
    static Collider2D HeroBody(GameEntity hero)
    {
        var view = new GameObject("Hero" + hero.playerId.value).AddComponent<UnitViewController>();
        typeof(UnitViewController).GetField("<entity>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, hero);
        var mover = new GameObject("Mover");
        mover.transform.SetParent(view.gameObject.transform);
        return mover.AddComponent<CircleCollider2D>();
    }

    // The hero's model as its prefab has it: the animator and the tinter, on the unit view.
    static Unit HeroModel(GameEntity hero)
    {
        var view = new GameObject("HeroView").AddComponent<UnitViewController>();
        var model = new GameObject("Model").AddComponent<Unit>();
        model.entity = hero;
        model.animator = model.gameObject.AddComponent<Animator>();
        model.tinter = model.gameObject.AddComponent<SpriteRendererTinter>();
        Set(model.tinter, "renderers", new SpriteRenderer[0]);
        typeof(UnitViewController).GetProperty("model").SetValue(view, model);
        hero.AddUnitViewController(view);
        hero.AddFacing(Vector2.right);
        return model;
    }

    static T Trigger<T>(string name, bool active = true) where T : GameTrigger
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void InteractingAtASaveStoneSetsTheCheckpointSavesAndPutsBothHeroesToRest()
    {
        var contexts = InventoryCommandTests.NewGame(heroMana: 10);
        var systems = new GameStateSystems(contexts);
        systems.Initialize();
        var triggerEntered = new TriggerEnteredSystem(contexts);
        var cat = contexts.game.GetEntityWithPlayerId(0);
        var dog = contexts.game.GetEntityWithPlayerId(1);

        var catModel = HeroModel(cat);
        var dogModel = HeroModel(dog);
        cat.ReplaceHealth(10);
        var catnap = new CatnapViewSystem(contexts);
        contexts.config.gameConfig.value.colors = new GameConfigData.Colors { catnapHealFlash = ScriptableObject.CreateInstance<ColorData>() };

        var stone = Trigger<CheckpointTrigger>("SaveStone");
        stone.p1SpawnPoint = new GameObject("P1").transform;
        stone.p1SpawnPoint.position = new Vector3(5f, 6f, 0f);
        stone.p2SpawnPoint = new GameObject("P2").transform;
        stone.p2SpawnPoint.position = new Vector3(6f, 6f, 0f);
        EngineLoop.Frame();

        // The companion (player 2) walking in does nothing alone in single-player mode.
        EngineLoop.Send(stone.gameObject, "OnTriggerEnter2D", HeroBody(dog));
        Assert.Null(contexts.game.GetEntityWithTrigger(stone));
        EngineLoop.Send(stone.gameObject, "OnTriggerEnter2D", HeroBody(cat));
        Assert.NotNull(contexts.game.GetEntityWithTrigger(stone));

        // Nothing happens until the hero interacts.
        triggerEntered.Execute();
        Assert.False(cat.hasCatnapCommand);
        cat.AddInteractCommand(0.2f);
        triggerEntered.Execute();

        var state = contexts.gameState;
        Assert.Equal((new Vector3(5f, 6f, 0f), new Vector3(6f, 6f, 0f), true),
            (state.checkpoint.p1position, state.checkpoint.p2position, state.checkpoint.isSaveStone));
        var saved = state.savedGame.value;
        Assert.Equal((new Vector3(5f, 6f, 0f), true), (saved.p1position, saved.isSaveStone));
        Assert.True(cat.hasCatnapCommand);
        Assert.True(dog.hasCatnapCommand);
        Assert.True(contexts.game.GetEntityWithTrigger(stone) == null || contexts.game.GetEntityWithTrigger(stone).isDestroyed);

        // The catnap lays both down; when both die-state clips have played to the end (the
        // engine runs the state's behaviour), they heal in full and wake.
        catnap.Execute();
        Assert.Equal(10, cat.health.value);
        foreach (var model in new[] { catModel, dogModel })
        {
            Assert.Equal(Constants.AnimatorHash.DieState, model.animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
            var dieState = ScriptableObject.CreateInstance<UnitDieAnimatorStateBehaviour>();
            dieState.OnStateEnter(model.animator, model.animator.GetCurrentAnimatorStateInfo(0), 0);
            catnap.Execute();
            // Nobody wakes while one is still lying down.
            Assert.True(cat.hasCatnapCommand && dog.hasCatnapCommand);
            model.animator.Update(1f);
            dieState.OnStateUpdate(model.animator, model.animator.GetCurrentAnimatorStateInfo(0), 0);
        }
        catnap.Execute();
        Assert.Equal((100, 100), (cat.health.value, dog.health.value));
        Assert.False(cat.hasCatnapCommand || dog.hasCatnapCommand);
        Assert.Equal(Constants.AnimatorHash.WakeState, catModel.animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
        Assert.False(cat.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded));
        systems.TearDown();
    }

    // The cave chest prefab: its view, animator, sorting group and skin, under an inactive holder.
    static GameObject ChestPrefab()
    {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        var prefab = new GameObject("CaveChest");
        prefab.transform.SetParent(holder.transform);
        var view = prefab.AddComponent<ChestViewController>();
        Set(view, "animator", prefab.AddComponent<Animator>());
        Set(view, "sortingGroup", prefab.AddComponent<SortingGroup>());
        var skin = prefab.AddComponent<SkinnedChest>();
        skin.top = prefab.AddComponent<SpriteRenderer>();
        var bottom = new GameObject("Bottom");
        bottom.transform.SetParent(prefab.transform);
        skin.bottom = bottom.AddComponent<SpriteRenderer>();
        Set(view, "skin", skin);
        return prefab;
    }

    [Fact]
    public void ALockedChestOpensOnlyOnceItsKeyIsGivenThenDropsItsGoldAndExpAndIsSavedAsCollected()
    {
        var contexts = InventoryCommandTests.NewGame(heroMana: 10);
        var chestID = ScriptableObject.CreateInstance<TriggerID>();
        chestID.name = "Chest_Cave1";
        InventoryCommandTests.Database<TriggerDatabase>().entries.Add(chestID);
        var key = ScriptableObject.CreateInstance<KeyID>();
        key.name = "CaveKey";
        InventoryCommandTests.Database<KeyDatabase>().entries.Add(key);
        var config = contexts.config.gameConfig.value;
        config.prefabs.caveChest = ChestPrefab();
        var pool = new GameObject("Pools").AddComponent<UnityGameObjectPoolService>();
        pool.poolDatas = new List<UnityGameObjectPoolService.PoolData>
        {
            new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.caveChest, initialSize = 1 }
        };
        pool.Initialize();
        pool.InitializePools();
        contexts.framework.SetGameObjectPoolService(pool);
        var systems = new GameStateSystems(contexts);
        systems.Initialize();
        var triggerEntered = new TriggerEnteredSystem(contexts);
        var cat = contexts.game.GetEntityWithPlayerId(0);

        // A wooden chest behind a key, with 30 gold in 3 orbs and 20 exp in 2; the scene spawns it.
        var chest = Trigger<ChestTrigger>("Chest", active: false);
        chest.triggerID = chestID;
        chest.requiredKey = key;
        chest.transform.position = new Vector3(4f, 1f, 0f);
        Set(chest, "chestboxChestSkin", ScriptableObject.CreateInstance<ChestSkinData>());
        Set(chest, "goldAmount", 30);
        Set(chest, "numberOfGoldOrbs", 3);
        Set(chest, "expAmount", 20);
        Set(chest, "numberOfExpOrbs", 2);
        chest.SpawnChest();
        EngineLoop.Frame();
        var view = Object.FindObjectOfType<ChestViewController>();
        Assert.Equal(new Vector3(4f, 1f, 0f), view.position);

        EngineLoop.Send(chest.gameObject, "OnTriggerEnter2D", HeroBody(cat));
        cat.AddInteractCommand(0.2f);
        triggerEntered.Execute();
        Assert.False(contexts.gameState.GetEntityWithChestID(chestID).isObtained);

        // A scripted reward hands over the key; the same press now opens the chest.
        InventoryCommandTests.Enter(new GameStateAddKey { keyIDObject = new HutongGames.PlayMaker.FsmObject { Value = key } }, new GameObject("Script"));
        Assert.True(contexts.gameState.PlayerHasKey(key));
        triggerEntered.Execute();
        Assert.True(contexts.gameState.GetEntityWithChestID(chestID).isObtained);
        Assert.Contains(chestID, contexts.gameState.savedGame.value.chestsCollected);
        Assert.Contains(key, contexts.gameState.savedGame.value.keysObtained);
        Assert.False(cat.hasInteractCommand);
        Assert.Empty(contexts.game.GetEntities(GameMatcher.Trigger));

        // The open clip's event spills the orbs at the chest.
        EngineLoop.Send(view.gameObject, "AnimationEvent_OnChestOpened");
        var drops = contexts.game.GetEntities(GameMatcher.CollectibleAmount);
        Assert.Equal(5, drops.Length);
        int gold = 0, exp = 0;
        foreach (var drop in drops)
        {
            Assert.Equal(new Vector3(4f, 1f, 0f), drop.position.value);
            if (drop.isCollectibleGold) gold += drop.collectibleAmount.value;
            if (drop.isCollectibleExp) exp += drop.collectibleAmount.value;
        }
        Assert.Equal((30, 20), (gold, exp));
        systems.TearDown();
    }

    [Fact]
    public void AnEntryPortalPushesItsDungeonAndItsExitPortalPopsBackToWhereTheHeroesCameIn()
    {
        var contexts = InventoryCommandTests.NewGame(heroMana: 10);
        var overworldDoor = ScriptableObject.CreateInstance<PortalID>();
        var caveDoor = ScriptableObject.CreateInstance<PortalID>();
        var portals = InventoryCommandTests.Database<PortalIDDatabase>();
        portals.entries.Add(overworldDoor);
        portals.entries.Add(caveDoor);
        var systems = new GameStateSystems(contexts);
        systems.Initialize();
        var triggerEntered = new TriggerEnteredSystem(contexts);
        var cat = contexts.game.GetEntityWithPlayerId(0);
        var cave = ScriptableObject.CreateInstance<SceneData>();
        cave.sceneName = "Cave_01";

        var entry = Trigger<PortalTrigger>("CaveEntrance");
        entry.portalID = overworldDoor;
        entry.destinationPortalID = caveDoor;
        entry.destinationScene = cave;
        EngineLoop.Frame();
        EngineLoop.Send(entry.gameObject, "OnTriggerEnter2D", HeroBody(cat));
        cat.AddInteractCommand(0.2f);
        triggerEntered.Execute();

        var state = contexts.gameState;
        Assert.Same(overworldDoor, state.entryPortal.portalID);
        Assert.Same(caveDoor, state.exitPortal.portalID);
        var push = Assert.Single(contexts.framework.GetEntities(FrameworkMatcher.SceneCommand));
        Assert.Equal((SceneCommand.Push, cave), (push.sceneCommand.sceneCommand, push.sceneCommand.sceneData));
        Assert.True(state.GetEntityWithPortalID(overworldDoor).isObtained);
        Assert.True(state.GetEntityWithPortalID(caveDoor).isObtained);
        Assert.Equal(2, state.savedGame.value.portalsUsed.Count);
        Assert.Empty(contexts.game.GetEntities(GameMatcher.Trigger));
        push.Destroy();

        // In the cave, the way out leads back through the portal the heroes came in by.
        var exit = Trigger<PortalTrigger>("CaveExit");
        exit.isExitPortal = true;
        exit.useEntryPortalForExit = true;
        exit.portalID = caveDoor;
        EngineLoop.Frame();
        EngineLoop.Send(exit.gameObject, "OnTriggerEnter2D", HeroBody(cat));
        cat.AddInteractCommand(0.2f);
        triggerEntered.Execute();

        Assert.False(state.hasEntryPortal);
        Assert.Same(overworldDoor, state.exitPortal.portalID);
        var pop = Assert.Single(contexts.framework.GetEntities(FrameworkMatcher.SceneCommand));
        Assert.Equal(SceneCommand.Pop, pop.sceneCommand.sceneCommand);
        systems.TearDown();
    }
}
