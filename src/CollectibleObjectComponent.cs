/*
 * Game-context component linking the entity to its Collectible object.
 */
using Entitas;

[Game]
public class CollectibleObjectComponent : IComponent {

    public Collectible value;
}
