/*
 * Lists the units that currently sense a target; entries are indexed by that target.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SensedByComponent : IComponent
{
    [PrimaryEntityIndex]
    public GameEntity target;
    public List<GameEntity> sources;
}
