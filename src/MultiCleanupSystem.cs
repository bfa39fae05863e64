/*
 * Destroys entities in the game, combat and GUI contexts that were collected for gaining the
 * Cleanup component, keeping only those whose markedForCleanup is still true when the system
 * executes.
 */
using System.Collections.Generic;
using Entitas;

public sealed class MultiCleanupSystem : MultiReactiveSystem<IMultiCleanupEntity, Contexts>
{
    public MultiCleanupSystem(Contexts contexts) : base(contexts) { }

    protected override void Execute(List<IMultiCleanupEntity> entities)
    {
        foreach (var e in entities)
        {
            e.Destroy();
        }
    }

    /// <summary>
    /// An entity that was unmarked after being collected is skipped and survives.
    /// </summary>
    protected override bool Filter(IMultiCleanupEntity entity)
    {
        return entity.markedForCleanup;
    }

    protected override ICollector[] GetTrigger(Contexts contexts)
    {
        return new ICollector[]
        {
            contexts.game.CreateCollector(GameMatcher.Cleanup),
            contexts.combat.CreateCollector(CombatMatcher.Cleanup),
            contexts.gUI.CreateCollector(GUIMatcher.Cleanup)
        };
    }
}
