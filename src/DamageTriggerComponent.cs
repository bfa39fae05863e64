/*
 * Entitas game-context component that attaches a DamageTrigger reference to an entity.
 */
using Entitas;

[Game]
public class DamageTriggerComponent : IComponent
{
    public DamageTrigger value;
}
