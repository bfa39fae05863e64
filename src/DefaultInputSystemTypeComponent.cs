/*
 * Unique config-context component holding the input system type used by default.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public class DefaultInputSystemTypeComponent : IComponent {
    public InputSystemType value;
}
