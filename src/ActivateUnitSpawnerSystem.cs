/*
 * Reacts to spawner entities flagged ToBeActivated. It marks each one active and clears the flag.
 * Unless the spawner is a quest spawner that is not active for its quest, it creates monsters to
 * refill the spawner up to its current count. Each new monster is linked back to the spawner
 * through a spawner reference.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ActivateUnitSpawnerSystem : ReactiveSystem<GameEntity>
{
    public ActivateUnitSpawnerSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            entity.isActive = true;
            entity.isToBeActivated = false;

            // Quest spawners spawn only while active for their quest; ordinary spawners always
            // spawn here.
            if (!entity.isQuestSpawner || entity.isQuestSpawner && entity.isActiveForQuest) {
                var spawner = entity.spawner.link;
                // Only the shortfall is spawned: currentCount 5 and spawnedCount 3 create two
                // monsters, and a zero or negative difference creates none.
                var count = entity.spawner.currentCount - entity.spawner.spawnedCount;
                while (count-- > 0)
                {
                    // The level is the larger of the spawner's base level and floor(levelOverride
                    // × game level); for example, base 3, override 1.5 and game level 4 give
                    // max(3, 6) = 6.
                    var level = Mathf.Max(spawner.level, Mathf.FloorToInt(spawner.levelOverride * Contexts.sharedInstance.gameState.level.value));
                    var monsterEntity = Contexts.sharedInstance.game.CreateMonster(spawner.unit, level, spawner.GetRandomPointInSpawnArea(), Vector2.right, 0.5f);
                    // Monsters from an active quest spawner carry the quest flag; all others get
                    // false.
                    monsterEntity.isActiveForQuest = entity.isQuestSpawner && entity.isActiveForQuest;
                    monsterEntity.AddSpawnerRef(entity);
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasSpawner && entity.isToBeActivated;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawner, GameMatcher.ToBeActivated));
    }
}
