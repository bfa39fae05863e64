/*
 * Unique input state; Event(Self) generates listeners notified of that entity's changes.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique, Event(EventTarget.Self)]
public class InputStateComponent : IComponent {
    public InputState value;
}
