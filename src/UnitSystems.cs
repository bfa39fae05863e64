/*
 * Ordered feature that runs the unit systems in the order they are added. The swap check comes
 * first. Spawner updates come before spawning, and spawning comes before view creation and
 * activation. Teleports run after spawn, after the spawned count and after flags are applied. Kill
 * handling and rigidbody constraints come next, and command and flag clearing run last.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public sealed class UnitSystems : Feature
{
    public UnitSystems(Contexts contexts)
    {
        Add(new SwapPlayerSystem(contexts));

        Add(new CreateUnitSpawnerSystem(contexts));
        Add(new ActivateUnitSpawnerSystem(contexts));
        Add(new DeactivateUnitSpawnerSystem(contexts));
        Add(new UpdateUnitSpawnerSystem(contexts));
        Add(new UpdateQuestSpawnerSystem(contexts));
        Add(new SpawnUnitSystem(contexts));
        Add(new CreateUnitViewControllerSystem(contexts));
        Add(new ActivateUnitSystem(contexts));
        Add(new DeactivateUnitSystem(contexts));
        Add(new DespawnUnitSystem(contexts));
        Add(new UnitSpawnedSystem(contexts));
        Add(new UnitFlagsSystem(contexts));

        Add(new TeleportUnitSystem(contexts));

        Add(new PlayerCollectorSystem(contexts));
        Add(new PlayerColliderSystem(contexts));

        Add(new MonsterKilledSystem(contexts));
        Add(new PlayerKilledSystem(contexts));

        Add(new UpdateRigidBodyConstraintSystem(contexts));

        Add(new ClearPlayerCommandSystem(contexts));
        
        Add(new ClearUnitFlagsSystem(contexts));
    }
}
