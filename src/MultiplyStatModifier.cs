/*
 * Modifier that adds a fraction of the base. The int overload rounds up, so 0.1 of 15 adds
 * ceil(1.5) = 2, and -0.1 of 15 adds ceil(-1.5) = -1.
 */
using UnityEngine;

public class MultiplyStatModifier : StatModifier
{
    private float modifierValue;

    public MultiplyStatModifier(float modifierValue)
    {
        this.modifierValue = modifierValue;
    }

    public override int GetModifierValue(int baseValue)
    {
        return Mathf.CeilToInt(modifierValue * baseValue);
    }

    public override float GetModifierValue(float baseValue)
    {
        return modifierValue * baseValue;
    }
}
