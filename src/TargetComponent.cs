/*
 * Combat-context reference to the target GameEntity; the shake and companion collectors require
 * it.
 */
using Entitas;

[Combat]
public sealed class TargetComponent : IComponent {
    public GameEntity value;
}
