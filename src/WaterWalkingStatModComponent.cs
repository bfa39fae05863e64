/*
 * Game-context component holding a single StatModifier value.
 */
using Entitas;

[Game]
public class WaterWalkingStatModComponent : IComponent
{
    public StatModifier value;
}
