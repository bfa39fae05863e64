/*
 * Holds a percentage value; adding or removing it raises a self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self, EventType.Added, 0)]
[Event(EventTarget.Self, EventType.Removed, 0)]
public class RangedWeaponHPReductionComponent : IComponent
{
    public float percentage;
}
