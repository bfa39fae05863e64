/*
 * Reacts when a game-state entity gains or replaces its dungeons-cleared, environment or
 * royal-arts component, and asks the achievement system to check the matching achievement. The
 * collector gathers the changed entities and Filter passes every one. Execute then tests each
 * entity for all three components independently, so one entity can set off several checks.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;
using CatQuest.Data;

public class GameStateChangedSystem : ReactiveSystem<GameStateEntity>
{
    public GameStateChangedSystem(Contexts contexts) : base(contexts.gameState) { }

    protected override void Execute(List<GameStateEntity> entities)
    {
        // Only the environment test looks at the value. Entering the Desert checks TheLupusEmpire,
        // and any other environment checks nothing.
        foreach (var entity in entities)
        {
            // DungeonMaster
            if (entity.hasDungeonsCleared) 
                this.CheckAchievement(AchievementID.DungeonMaster);

            // TheLupusEmpire
            if (entity.hasEnvironment &&
                entity.environment.value == CQ2.Environment.Desert)
                this.CheckAchievement(AchievementID.TheLupusEmpire);

            // RoyalFur
            if (entity.hasRoyalArtsFlags)
                this.CheckAchievement(AchievementID.RoyalFur);
        }
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return true;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        // In Entitas, replacing a component counts as a fresh add for this collector, so setting
        // the same environment again still re-runs the checks.
        return context.CreateCollector(GameStateMatcher.AnyOf(
            GameStateMatcher.DungeonsCleared, GameStateMatcher.Environment,
            GameStateMatcher.RoyalArtsFlags));
    }

    private void CheckAchievement(AchievementID achievementID)
    {
        AchievementSystem.checkAchievement.Invoke(achievementID);
    }
}
