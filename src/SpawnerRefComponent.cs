/*
 * Points a spawned monster back to its spawner entity, indexed for lookup.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class SpawnerRefComponent : IComponent
{
    [EntityIndex]
    public GameEntity value;
}
