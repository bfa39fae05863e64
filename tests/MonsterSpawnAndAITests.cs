using System.Linq;
using CatQuest.Data;
using Entitas.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Spawners, world-grid streaming and monster AI as the game systems run them in the overworld.
/// </summary>
public class MonsterSpawnAndAITests
{
    GameEntity[] Monsters(Overworld world)
    {
        return world.contexts.game.GetEntities(GameMatcher.Monster).Where(m => !m.isDespawned).ToArray();
    }

    [Fact]
    public void ASpawnerSpawnsItsMonstersWhenTheCameraComesNearAndDespawnsThemWhenItLeaves()
    {
        using (var world = new Overworld())
        {
            GameEntity player = world.Player(0, new Vector3(35f, 35f, 0f));
            GameEntity companion = world.Player(1, new Vector3(36f, 35f, 0f));
            world.Frames(2);

            // A spawner placed in the scene, in a cell next to the player's.
            var spawnerObject = new GameObject("Spawner");
            spawnerObject.transform.position = new Vector3(35f, 45f, 0f);
            var spawner = spawnerObject.AddComponent<UnitSpawner>();
            spawner.unit = world.Data(10);
            spawner.level = 3;
            spawner.levelOverride = 0f;
            spawner.count = 2;
            spawner.respawn = false;
            world.Frames(3);

            GameEntity spawnerEntity = world.contexts.game.GetEntities(GameMatcher.Spawner).Single();
            Assert.True(spawnerEntity.isActive);
            GameEntity[] monsters = Monsters(world);
            Assert.Equal(2, monsters.Length);
            Assert.All(monsters, m => Assert.True(m.isActive && m.hasUnitViewController && m.unitLevel.value == 3));
            Assert.Equal(2, spawnerEntity.spawner.spawnedCount);

            // The player walks far off: the spawner's cell goes inactive and its monsters despawn.
            player.view.transform.position = new Vector3(85f, 85f, 0f);
            companion.view.transform.position = new Vector3(86f, 85f, 0f);
            world.Frames(3);
            Assert.False(spawnerEntity.isActive);
            Assert.Empty(Monsters(world));
            Assert.Equal(0, spawnerEntity.spawner.spawnedCount);

            // Back again: the spawner fills up to its count once more.
            player.view.transform.position = new Vector3(35f, 35f, 0f);
            companion.view.transform.position = new Vector3(36f, 35f, 0f);
            world.Frames(3);
            Assert.True(spawnerEntity.isActive);
            Assert.Equal(2, Monsters(world).Length);
        }
    }

    [Fact]
    public void PushingAGridStateForADungeonClearsTheWorldsSpawnersAndPoppingItRestoresThem()
    {
        using (var world = new Overworld())
        {
            world.Player(0, new Vector3(35f, 35f, 0f));
            world.Player(1, new Vector3(36f, 35f, 0f));
            var spawner = new GameObject("Spawner").AddComponent<UnitSpawner>();
            spawner.transform.position = new Vector3(35f, 45f, 0f);
            spawner.unit = world.Data(10);
            spawner.level = 1;
            spawner.count = 2;
            world.Frames(3);
            GameEntity spawnerEntity = world.contexts.game.GetEntityWithSpawner(spawner);
            Assert.Equal(2, Monsters(world).Length);

            // A pushed scene (a dungeon) takes the world's grid elements off the grid.
            world.contexts.worldGrid.CreatePushGridStateCommand();
            world.Frames(2);
            Assert.Equal(1, world.contexts.worldGrid.gridLayer.value);
            Assert.False(spawnerEntity.isActive || spawnerEntity.isGridElement);
            Assert.Empty(Monsters(world));

            // Popping it puts them back, and the spawner fills up again.
            world.contexts.worldGrid.CreatePopGridStateCommand();
            world.Frames(3);
            Assert.Equal(0, world.contexts.worldGrid.gridLayer.value);
            Assert.True(spawnerEntity.isActive && spawnerEntity.isGridElement);
            Assert.False(spawnerEntity.hasGridState);
            Assert.Equal(2, Monsters(world).Length);
        }
    }

    [Fact]
    public void AMonsterSensesAndTargetsTheHeroThatHitsItAndDropsItWhenItLeaves()
    {
        using (var world = new Overworld())
        {
            GameEntity player = world.Player(0, new Vector3(35f, 35f, 0f));
            world.Player(1, new Vector3(34f, 35f, 0f));
            GameEntity monster = world.contexts.game.CreateMonster(world.Data(100), 1, new Vector3(35.8f, 35f, 0f), Vector2.left, 0f);
            world.Frames(3);
            Assert.True(monster.isActive);
            Assert.False(monster.isInCombatMode);
            UnitViewController view = monster.unitViewController.value;
            Collider2D playerHitbox = player.unitViewController.value.hitbox;

            // The engine's trigger messages: the player walks into the aggro radius, then into
            // the combat sensor that the combat-mode event switches on.
            EngineLoop.Send(Trigger(view, "AggroSensor"), "OnTriggerEnter2D", playerHitbox);
            Assert.True(monster.isInCombatMode);
            world.Frame();
            Assert.True(view.combatSensor.enabled);
            EngineLoop.Send(view.combatSensor.gameObject, "OnTriggerEnter2D", playerHitbox);
            Assert.Contains(player, view.combatSensor.targets);

            // The player's swing hits the monster: threat goes to player 1, who becomes the target,
            // and is in combat while the monster senses it.
            world.contexts.combat.CreateAttack(player, 1);
            world.Frames(2);
            Assert.Equal(2, monster.aIState.p1threat);
            Assert.Same(player, monster.aIState.target);
            Assert.True(player.isInCombatMode);

            // What the monster's tree asks: its target, and whether it is in reach.
            var getTarget = new CQ2.Code.BehaviourTree.EntityGetAIStateTarget { entity = monster, targetEntity = new SharedGameEntity() };
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, getTarget.OnUpdate());
            var inReach = new CQ2.Code.BehaviourTree.EntityIsTargetWithinDistance { entity = monster, targetEntity = getTarget.targetEntity, distance = 2f };
            Assert.Same(player, getTarget.targetEntity.Value);
            Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, inReach.OnUpdate());

            // The player leaves the sensor: the monster leaves combat and drops its target, and
            // with nothing sensing it the player leaves combat too.
            EngineLoop.Send(view.combatSensor.gameObject, "OnTriggerExit2D", playerHitbox);
            world.Frames(2);
            Assert.False(monster.isInCombatMode);
            Assert.Null(monster.aIState.target);
            Assert.False(player.isInCombatMode);
        }
    }

    [Fact]
    public void TheCompanionAndEachMonsterRunAPooledTreeBoundToThemUntilTheyLeave()
    {
        using (var world = new Overworld())
        {
            world.Player(0, new Vector3(35f, 35f, 0f));
            GameEntity companion = world.Player(1, new Vector3(34f, 35f, 0f));
            UnitData data = world.Data(100);
            data.name = "Slime";
            GameEntity monster = world.contexts.game.CreateMonster(data, 1, new Vector3(38f, 35f, 0f), Vector2.left, 0f);
            world.Frames(3);

            Assert.False(world.contexts.game.GetEntityWithPlayerId(0).hasBehaviorTreeController);
            BehaviorTreeController companionTree = companion.behaviorTreeController.value;
            Assert.Same(world.config.companionBehaviour, companion.aIBehavior.externalBehavior);
            Assert.Same(companion, companionTree.gameObject.GetEntityLink().entity);
            BehaviorTreeController monsterTree = monster.behaviorTreeController.value;
            Assert.Same(world.config.monsterBehaviour, monster.aIBehavior.externalBehavior);
            Assert.Same(monster, monsterTree.gameObject.GetEntityLink().entity);
            Assert.Equal("Slime", monsterTree.gameObject.name);
            Assert.True(monsterTree.isInUse && companionTree.isInUse);

            // In two-player mode a second human takes the companion over; the monster is despawned.
            world.contexts.gameState.ReplaceGameMode(GameMode.TwoPlayer);
            monster.ReplaceDespawnCommand(0f);
            world.Frames(2);
            Assert.False(companion.hasBehaviorTreeController || monster.hasBehaviorTreeController);
            Assert.False(companionTree.isInUse || monsterTree.isInUse);
            Assert.Null(monsterTree.gameObject.GetEntityLink().entity);
        }
    }

    static GameObject Trigger(UnitViewController view, string name)
    {
        return view.transform.Find(name).gameObject;
    }
}
