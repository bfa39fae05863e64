/*
 * Data-less game-context flag grouped with the collectible components.
 */
using Entitas;

[Game]
public class CollectibleTakenComponent : IComponent { }
