/*
 * Game-context component holding a single UnitTypes value.
 */
using Entitas;

[Game]
public class UnitTypeFilterComponent : IComponent
{
    public UnitTypes value;
}
