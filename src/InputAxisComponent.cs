/*
 * Input-context component carrying a two-axis input value as x and y.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public sealed class InputAxisComponent : IComponent {
    public float x;
    public float y;
}
