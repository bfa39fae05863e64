/*
 * Spawn request consumed by SpikeTrapSpawnSystem, which builds a trap from this spawner.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpikeTrapSpawnerComponent : IComponent
{
    public SpikeTrapSpawner value;
}
