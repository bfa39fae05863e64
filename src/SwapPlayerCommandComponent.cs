/*
 * Command component holding a single lifetime value for a player swap.
 */
using Entitas;

[Game]
public class SwapPlayerCommandComponent : IComponent
{
    public float lifetime;
}
