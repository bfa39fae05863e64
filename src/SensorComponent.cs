/*
 * Lists the units that a source currently senses; entries are indexed by that source.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SensorComponent : IComponent
{
    [PrimaryEntityIndex]
    public GameEntity source;
    public List<GameEntity> targets;
}
