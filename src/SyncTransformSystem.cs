/*
 * Each frame copies every unit view's transform position into its entity's position, writing the
 * field directly so no component-replaced event fires.
 */
using Entitas;
using UnityEngine;

public class SyncTransformSystem : IExecuteSystem
{
    private readonly IGroup<GameEntity> group;

    public SyncTransformSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.UnitViewController);
    }

    public void Execute()
    {
        foreach (var e in group)
        {
            var view = e.unitViewController.value;
            e.position.value = view.transform.position;
        }
    }
}
