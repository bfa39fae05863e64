using Entitas;
using UnityEngine;

/// <summary>
/// Spawned, despawned, revived and hit are one-frame signals, cleared in cleanup.
/// </summary>
public class ClearUnitFlagsSystem : ICleanupSystem
{
    readonly IGroup<GameEntity> group;

    public ClearUnitFlagsSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.UnitViewController);
    }

    public void Cleanup()
    {
        foreach (GameEntity e in group)
        {
            e.isSpawned = false;
            e.isDespawned = false;
            e.isRevived = false;
            e.isHit = false;
        }
    }
}
