/*
 * Unique input-context flag recording whether the cursor is enabled.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public class CursorComponent : IComponent {
    public bool enabled;
}
