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
        systems.TearDown();
    }
}
