/*
 * Combat-context component carrying an integer heal amount.
 */
using Entitas;

[Combat]
public sealed class HealComponent : IComponent  {
    public int value;
}
