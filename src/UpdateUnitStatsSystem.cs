/*
 * Reacts when an entity comes to have Stats, Unit and UnitLevel together, and re-applies its
 * stored level through ScriptingUtils.UpdateUnitStats, the same call SpawnUnitSystem uses at
 * spawn.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// This system is responsible for updating a unit's component stat values on an action basis
/// </summary>
public class UpdateUnitStatsSystem : ReactiveSystem<GameEntity>
{
    private GameConfigData configData;

    public UpdateUnitStatsSystem(Contexts contexts) : base(contexts.game)
    {
        configData = contexts.config.gameConfig.value;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            ScriptingUtils.UpdateUnitStats(e, e.unitLevel.value);
        }
    }

    /// <summary>
    /// All three components are checked again, because ScriptingUtils.UpdateUnitStats receives the
    /// entity and reads its level.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasStats && entity.hasUnit && entity.hasUnitLevel;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Stats, GameMatcher.Unit, GameMatcher.UnitLevel));
    }
}
