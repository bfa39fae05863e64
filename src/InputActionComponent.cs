/*
 * Input-context component carrying an integer action ID for an input entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputActionComponent : IComponent {
    public int actionId;
}
