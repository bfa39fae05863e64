/*
 * Unique input-context component holding one selected game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public sealed class InputSelectedGameEntityComponent : IComponent {
    public GameEntity value;
}
