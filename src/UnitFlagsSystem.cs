using System.Collections.Generic;
using Entitas;

/// <summary>
/// This system is responsible for setting unit flags.
/// While some unit flags should persist until the buff or command is removed, using this function simplifies the usage of command and buff components by managing simple usage.
/// Commands can persist for multiple frames, and adding and removing them each frame upon usage is less elegant than allowing flag persistence that lives only for a duration.
/// As such, only commands and buffs should use flag persistence, while single frame components like inputs should use direct flag manipulation.
/// </summary>
public class UnitFlagsSystem : IExecuteSystem
{
    private readonly FrameworkContext frameworkContext;
    private readonly IGroup<GameEntity> group;

    private List<GameEntity> entities = new List<GameEntity>(2);

    public UnitFlagsSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        group = contexts.game.GetGroup(GameMatcher.SetUnitFlags);
    }

    public void Execute()
    {
        group.GetEntities(entities);

        var deltaTime = frameworkContext.timeService.value.deltaTime;

        foreach (var e in entities)
        {
            // A request whose target has lost its flags component is dropped without doing
            // anything.
            if (!e.setUnitFlags.target.hasUnitFlags)
            {
                e.isDestroyed = true;
                continue;
            }
            
            // Timed requests set their flags again every frame until the timer completes and then
            // clear them; untimed requests set them once and are discarded.
            if (e.hasTimer)
            {
                if (e.isTimerComplete)
                {
                    var unitFlags = e.setUnitFlags.target.unitFlags;
                    // Completion clears every flag in the mask, even one that another active
                    // request also set.
                    unitFlags.value &= ~e.setUnitFlags.flags;

                    e.isDestroyed = true;
                }
                else
                {
                    e.setUnitFlags.target.unitFlags.value |= e.setUnitFlags.flags;
                }
            }
            else
            {
                e.setUnitFlags.target.unitFlags.value |= e.setUnitFlags.flags;
                e.isDestroyed = true;
            }
        }
    }
}
