/*
 * Stores the combat entity of the last spell used; adding it raises a self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self, EventType.Added, 0)]
public class LastSpellUsedComponent : IComponent
{
    public CombatEntity spellEntity;
}
