/*
 * Combat-context component carrying an integer weapon swing number.
 */
using Entitas;

[Combat]
public sealed class WeaponSwingNumberComponent : IComponent {
    public int value;
}
