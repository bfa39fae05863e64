using System;
using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class CollectAndLevelUpTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static IntStat Percent(int value)
    {
        return new IntStat(value, int.MinValue, int.MaxValue);
    }

    // The gold orb prefab as the editor makes it: a trigger collider, the legacy animation whose
    // "gold_collect" clip ends in the OnCollect event, the sorting group and the skin.
    // It is kept under an inactive holder, so it is copied but never runs itself.
    static GameObject GoldPrefab()
    {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        var prefab = new GameObject("Gold");
        prefab.transform.SetParent(holder.transform);
        prefab.AddComponent<CircleCollider2D>();
        var collectible = prefab.AddComponent<Collectible>();
        collectible.type = Collectible.CollectibleType.GOLD;
        Set(collectible, "animation", prefab.AddComponent<Animation>());
        Set(collectible, "sortingGroup", prefab.AddComponent<SortingGroup>());
        var skin = prefab.AddComponent<SkinnedCollectibleGold>();
        skin.gold = prefab.AddComponent<SpriteRenderer>();
        var shadow = new GameObject("Shadow");
        shadow.transform.SetParent(prefab.transform);
        skin.shadow = shadow.AddComponent<SpriteRenderer>();
        skin.sparkles = new SpriteRenderer[0];
        Set(collectible, "skinnedCollectibleGold", skin);
        prefab.AddComponent<CollectibleAnimationEventHandler>().collectible = collectible;
        return prefab;
    }

    [Fact]
    public void AGoldDropPickedUpByTheCollectorAddsItsAmountWithTheGoldBonusAndGoesBackToThePool()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.prefabs = new GameConfigData.Prefabs { gold = GoldPrefab() };
        config.skins = new GameConfigData.Skins { dungeonGold = ScriptableObject.CreateInstance<SkinData_CollectibleGold>() };
        contexts.config.SetGameConfig(config);
        var pool = new GameObject("Pools").AddComponent<UnityGameObjectPoolService>();
        pool.poolDatas = new List<UnityGameObjectPoolService.PoolData>
        {
            new UnityGameObjectPoolService.PoolData { prefab = config.prefabs.gold, initialSize = 1 }
        };
        pool.Initialize();
        pool.InitializePools();
        contexts.framework.SetGameObjectPoolService(pool);
        contexts.gameState.SetGold(5);

        // The player's collector box is a child of the object linked to the player entity.
        var player = contexts.game.CreateEntity();
        player.AddPlayerId(0);
        player.AddPassiveStats(Percent(0), Percent(0), Percent(0), Percent(0), Percent(100), Percent(150), Percent(0), Percent(0));
        var playerObject = new GameObject("Cat");
        playerObject.Link(player);
        var collector = new GameObject("Collector");
        collector.layer = Constants.Layer.Collector;
        collector.transform.SetParent(playerObject.transform);
        var collectorBox = collector.AddComponent<BoxCollider2D>();

        var collectibles = new CollectiblesSystem(contexts);
        var collectGold = new CollectGoldSystem(contexts);
        var cleanup = new MultiCleanupSystem(contexts);
        collectibles.Initialize();
        Action frame = () =>
        {
            collectibles.Execute();
            collectGold.Execute();
            cleanup.Execute();
        };

        // A monster drops 20 gold: the system takes an orb from the pool and puts it there.
        contexts.game.CreateCollectibleDrop(Collectible.CollectibleType.GOLD, new Vector3(3f, 4f, 0f), 20, false);
        frame();
        var orb = UnityEngine.Object.FindObjectOfType<Collectible>();
        Assert.NotNull(orb);
        Assert.True(orb.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(3f, 4f, 0f), orb.transform.position);
        Assert.True(orb.GetComponent<Collider2D>().enabled);
        Assert.Equal(5, contexts.gameState.gold.value);

        // The collector touches it (150% gold), and the collect clip's event takes it.
        EngineLoop.Send(orb.gameObject, "OnTriggerEnter2D", collectorBox);
        Assert.Equal(30, orb.amount);
        EngineLoop.Send(orb.gameObject, "OnCollect");
        frame();

        Assert.Equal(5 + 30, contexts.gameState.gold.value);
        Assert.False(orb.gameObject.activeInHierarchy);
        Assert.Empty(contexts.game.GetEntities(GameMatcher.CollectibleAmount));
    }

    [Fact]
    public void TakenExpPastTwoRequirementsLevelsTwiceRaisesBothHeroesBaseStatsAndSavesTheRest()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.playerHealthGrowthMultiplier = config.playerAttackGrowthMultiplier = config.playerMagicGrowthMultiplier = 0.1f;
        contexts.config.SetGameConfig(config);
        // The save is kept in memory: without the SavedGame feature nothing is written.
        contexts.framework.SetFeatures(Features.Localization);
        contexts.framework.SetSavedSettings(new SavedSettings());
        contexts.gameState.SetSavedGame(new SavedGame(Constants.Paths.SavedGame1));
        contexts.gameState.SetLevel(1);
        contexts.gameState.SetExperience(0);
        contexts.gameState.SetGold(7);
        contexts.gameState.SetCheckpoint(Vector3.zero, Vector3.zero, false);
        contexts.gameState.SetDungeonsCleared(0);

        // Both heroes are down, so they get the new base stats without the refill and effects.
        var unit = ScriptableObject.CreateInstance<UnitData>();
        unit.health = 100;
        unit.attack = 10;
        unit.magic = 20;
        for (int id = 0; id < 2; id++)
        {
            var hero = contexts.game.CreateNPC(unit, Vector3.zero, Vector2.down);
            hero.AddPlayerId(id);
            hero.isKilled = true;
        }

        var collectExp = new CollectExpSystem(contexts);
        var levelUp = new LevelUpSystem(contexts);
        var cleanup = new MultiCleanupSystem(contexts);
        levelUp.Initialize();
        var heard = new List<AchievementID>();
        UnityEngine.Events.UnityAction<AchievementID> listener = heard.Add;
        AchievementSystem.checkAchievement.AddListener(listener);
        try
        {
            // Level 1 needs 50 exp and level 2 needs 141: 201 exp is two levels and 10 over.
            contexts.game.ExpDropPickup(201, Vector3.zero);
            collectExp.Execute();
            cleanup.Execute();

            Assert.Equal(3, contexts.gameState.level.value);
            Assert.Equal(10, contexts.gameState.experience.value);
            foreach (var hero in new[] { contexts.game.GetEntityWithPlayerId(0), contexts.game.GetEntityWithPlayerId(1) })
            {
                Assert.Equal((120, 12, 24), (hero.stats.health.baseValue, hero.stats.attack.baseValue, hero.stats.magic.baseValue));
            }
            Assert.Equal(new[] { AchievementID.Kinghood }, heard);
            var saved = contexts.gameState.savedGame.value;
            Assert.Equal((3, 10, 7), (saved.level, saved.exp, saved.gold));

            // Exactly the requirement is not enough for the next level.
            contexts.game.ExpDropPickup(Formula.GetExpToNextLevel(3) - 10, Vector3.zero);
            collectExp.Execute();
            Assert.Equal(3, contexts.gameState.level.value);
            Assert.Equal(Formula.GetExpToNextLevel(3), contexts.gameState.experience.value);
        }
        finally
        {
            AchievementSystem.checkAchievement.RemoveListener(listener);
            levelUp.TearDown();
        }
    }
}
