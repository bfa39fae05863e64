/*
 * Reacts when an entity enters or leaves the set of quest spawners that are active for a quest.
 * For an active spawner that is still active for the quest, it creates the monsters that are still
 * missing, marks each as quest-bound and links it to the spawner. For an active spawner that is no
 * longer active for the quest, it sends a despawn command to every monster linked to it.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class UpdateQuestSpawnerSystem : ReactiveSystem<GameEntity>
{
    private readonly GameContext gameContext;
    private readonly IGroup<GameEntity> units;

    public UpdateQuestSpawnerSystem(Contexts contexts) : base(contexts.game)
    {
        gameContext = contexts.game;

        // This group holds every monster that has a spawner reference, and the despawn branch
        // scans it.
        units = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.SpawnerRef));
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.isActive)
            {
                if (e.isActiveForQuest)
                {
                    var spawner = e.spawner.link;
                    // The missing count is currentCount minus spawnedCount; for example, 3 and 1
                    // give two new monsters, while zero or less creates none.
                    var count = e.spawner.currentCount - e.spawner.spawnedCount;

                    while (count-- > 0)
                    {
                        var entity = gameContext.CreateMonster(spawner.unit, spawner.level, spawner.GetRandomPointInSpawnArea(), Vector2.right, 0.5f);
                        entity.isActiveForQuest = true;
                        entity.AddSpawnerRef(e);
                    }
                }
                else
                {
                    // Every linked monster is checked one by one, and those pointing at this
                    // spawner get a 0.5 despawn delay.
                    foreach (var unit in units)
                    {
                        if (unit.spawnerRef.value == e)
                        {
                            unit.AddDespawnCommand(0.5f);
                        }
                    }
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isQuestSpawner;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // AddedOrRemoved makes losing ActiveForQuest trigger too, and the filter then only
        // requires QuestSpawner, which sends such spawners to the despawn branch.
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.QuestSpawner, GameMatcher.ActiveForQuest).AddedOrRemoved());
    }
}
