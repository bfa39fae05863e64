/*
 * Unique input-context component holding the Feature of input systems currently active.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public class ActiveInputSystemComponent : IComponent {
    public Feature value;
}
