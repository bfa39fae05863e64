/*
 * Bundles timer, projectile logic, view, VFX, view logic and game cleanup systems, run in the
 * order added.
 */
using UnityEngine;
using Entitas;

public class ProjectileTestSystems : Feature
{
    public ProjectileTestSystems(Contexts contexts) 
    {
        Add(new TimerSystem(contexts));

        Add(new ProjectileLogicSystems(contexts));

        Add(new ProjectileViewSystems(contexts));

        Add(new VFXSystem(contexts));

        Add(new ProjectileViewLogicSystems(contexts));

        Add(new GameCleanupSystems(contexts));
    }
}
