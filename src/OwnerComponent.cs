/*
 * Game-context component referencing another GameEntity as its owner.
 */
using Entitas;

[Game]
public class OwnerComponent : IComponent {
    public GameEntity value;
}
