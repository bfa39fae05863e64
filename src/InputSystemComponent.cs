/*
 * Unique input-context component holding both the console and the touch input system sets.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public class InputSystemComponent : IComponent {
    public ConsoleInputSystems console;
    public TouchInputSystems touch;
}
