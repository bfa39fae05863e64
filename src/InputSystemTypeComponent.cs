/*
 * Unique input system type; Event(Any) lets any listener hear its changes.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique, Event(EventTarget.Any)]
public class InputSystemTypeComponent : IComponent {
    public InputSystemType value;
}
