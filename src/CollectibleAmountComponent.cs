/*
 * Game-context component storing an integer amount for a collectible.
 */
using Entitas;

[Game]
public class CollectibleAmountComponent : IComponent {

    public int value;
}
