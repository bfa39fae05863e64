/*
 * Combat-context component carrying an integer damage value.
 */
using Entitas;

[Combat]
public sealed class DamageComponent : IComponent {
    public int value;
}
