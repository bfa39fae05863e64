/*
 * Empty framework flag whose addition notifies the entity's own listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Event(EventTarget.Self)]
public class TransitionEnterStartedComponent : IComponent
{
}
