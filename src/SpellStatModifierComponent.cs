/*
 * Combat-context component carrying a single StatModifier.
 */
using Entitas;

[Combat]
public class SpellStatModifierComponent : IComponent {

    public StatModifier modifier;
}
