using System.Linq;
using Entitas.Unity;
using UnityEngine;
using Xunit;

/// <summary>Spawners, world-grid streaming and monster AI as the overworld runs them.</summary>
public class MonsterSpawnAndAITests
{
    static GameEntity[] Monsters()
    {
        return Contexts.sharedInstance.game.GetEntities(GameMatcher.Monster).Where(m => !m.isDespawned).ToArray();
    }

    [Fact]
    public void ASpawnerFillsUpWhenTheHeroWalksNearAndItsMonstersGoWhenTheHeroWalksAway()
    {
        using var game = new GameFixture();
        game.CatData.moveSpeed = 10f;
        game.Config.acceleration = 1000f;
        game.Start();
        // Two cells above the cat's: out of the streamed window (one row down, two up) until it walks up.
        Assert.Empty(game.Spawn(game.Data("Slime", 30), game.CatSpawn + new Vector3(0f, 30f, 0f), 2, level: 3));
        GameEntity spawner = Contexts.sharedInstance.game.GetEntities(GameMatcher.Spawner).Single();
        Assert.False(spawner.isActive);

        GameFixture.Move(Vector2.up, 60);
        GameEntity[] monsters = Monsters();
        Assert.Equal(2, monsters.Length);
        Assert.True(spawner.isActive);
        Assert.Equal(2, spawner.spawner.spawnedCount);
        Assert.All(monsters, m => Assert.Equal(3, m.unitLevel.value));
        // Each runs a monster tree of its own from the pool, named after the unit.
        BehaviorTreeController[] trees = monsters.Select(m => m.behaviorTreeController.value).ToArray();
        Assert.Same(game.Config.monsterBehaviour, monsters[0].aIBehavior.externalBehavior);
        Assert.NotSame(trees[0], trees[1]);
        Assert.All(trees, t => Assert.Equal("Slime", t.gameObject.name));

        // Back down: the cell leaves the window, the monsters despawn and their trees go back.
        GameFixture.Move(Vector2.down, 60);
        Assert.Empty(Monsters());
        Assert.False(spawner.isActive);
        Assert.Equal(0, spawner.spawner.spawnedCount);
        Assert.All(trees, t => Assert.False(t.isInUse || t.gameObject.GetEntityLink().entity != null));

        // Up again: the spawner fills up once more.
        GameFixture.Move(Vector2.up, 60);
        Assert.Equal(2, Monsters().Length);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AMonsterTurnsOnTheHeroThatHitsItAndLetsGoWhenTheHeroLeavesItsSensor()
    {
        using var game = new GameFixture();
        game.Start();
        GameEntity cat = GameFixture.Cat;
        GameEntity monster = game.Spawn(game.Data("Slime", 100), game.CatSpawn + Vector3.right * 0.8f).Single();
        UnitViewController view = monster.unitViewController.value;
        Collider2D hitbox = cat.unitViewController.value.hitbox;
        Assert.False(view.combatSensor.enabled);

        // The engine's trigger messages: the cat is within the aggro radius, then within the
        // combat sensor that the monster's combat mode switches on.
        EngineLoop.Send(view.transform.Find("AggroSensor").gameObject, "OnTriggerEnter2D", hitbox);
        BootFixture.Frame();
        Assert.True(monster.isInCombatMode);
        Assert.True(view.combatSensor.enabled);
        EngineLoop.Send(view.combatSensor.gameObject, "OnTriggerEnter2D", hitbox);

        // The cat's swing: the threat goes to player one, who becomes the target and is in combat.
        GameFixture.Press(PlayerAction.Attack);
        GameFixture.Enter<UnitAttackAnimatorStateBehaviour>(cat, "Attack");
        GameFixture.AnimationEvent(cat, "OnWeaponSwing", 0);
        GameFixture.Frames(2);
        Assert.Equal(95, monster.health.value);
        Assert.Equal((2, 0), (monster.aIState.p1threat, monster.aIState.p2threat));
        Assert.Same(cat, monster.aIState.target);
        Assert.True(cat.isInCombatMode);

        // The cat leaves the sensor: the monster leaves combat and drops its target, and with
        // nothing sensing it the cat leaves combat too.
        EngineLoop.Send(view.combatSensor.gameObject, "OnTriggerExit2D", hitbox);
        GameFixture.Frames(2);
        Assert.False(monster.isInCombatMode);
        Assert.Null(monster.aIState.target);
        Assert.False(cat.isInCombatMode);
        Assert.Empty(BootFixture.Exceptions);
    }
}
