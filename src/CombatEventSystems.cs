/*
 * Groups combat event systems into one Entitas Feature, adding CombatDestroyedEventSystem built
 * from the given contexts.
 */
using Entitas;

public sealed class CombatEventSystems : Feature
{
    public CombatEventSystems(Contexts contexts)
    {
        Add(new CombatDestroyedEventSystem(contexts));
    }
}
