/*
 * Input-context command entity: a command value plus the input state it targets.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input]
public class InputStateCommandComponent : IComponent {
    public InputStateCommand value;
    public InputState state;
}
