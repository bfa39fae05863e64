/*
 * Each frame, for every non-quest spawner with a timer, keeps the timer running while currentCount
 * is below the spawner's count. Each time the timer completes, it spawns a monster if the spawner
 * is active, increments currentCount and restarts the timer at respawnTime. Once the count is
 * reached, the timer update is switched off.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// This system uses a timer and count variable to create units in a spawner
/// </summary>
public sealed class UpdateUnitSpawnerSystem : IExecuteSystem
{
    private GameContext gameContext;
    private IGroup<GameEntity> entities;

    public UpdateUnitSpawnerSystem(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Spawner, GameMatcher.Timer)
            .NoneOf(GameMatcher.QuestSpawner));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var spawner = e.spawner.link;
            
            if (e.spawner.currentCount < spawner.count)
            {
                if (e.isTimerComplete)
                {
                    if (e.isActive)
                    {
                        SpawnUnitForSpawner(e);
                    }
                    
                    // currentCount increases even when the spawner is inactive, so an inactive
                    // spawner uses up its count without creating units.
                    e.spawner.currentCount++;
                    e.timer.remainingTime = spawner.respawnTime;
                }
                
                e.timer.update = true;
            }
            else
            {
                e.timer.update = false;
            }
        }
    }

    private void SpawnUnitForSpawner(GameEntity spawnerEntity)
    {
        var spawner = spawnerEntity.spawner.link;

        // For example, level 2, levelOverride 0.5 and game level 7 give max(2, floor(3.5)) = 3.
        var spawnLevel = Mathf.Max(spawner.level, Mathf.FloorToInt(spawner.levelOverride * Contexts.sharedInstance.gameState.level.value));
        
        var entity = gameContext.CreateMonster(spawner.unit, spawnLevel, spawner.GetRandomPointInSpawnArea(), Vector2.right, 0.5f);
        // The spawner reference lets UnitSpawnedSystem increase this spawner's spawnedCount and
        // lets other systems find the spawner's monsters.
        entity.AddSpawnerRef(spawnerEntity);
    }
}
