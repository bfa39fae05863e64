/*
 * Input-context component carrying Rewired action event data for an input entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputActionDataComponent : IComponent {
    public Rewired.InputActionEventData value;
}
