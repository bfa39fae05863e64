/*
 * Combat-context component carrying an integer mana regeneration value.
 */
using Entitas;

[Combat]
public class ManaRegenComponent : IComponent  {
    public int value;
}
