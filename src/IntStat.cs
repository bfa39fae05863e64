/*
 * Integer stat computed like FloatStat, base plus every modifier's contribution clamped to the
 * range. Multiply modifiers round up here, so base 5 with 0.5 adds 3 and gives 8.
 */
using UnityEngine;

public class IntStat : Stat<int>
{
    public IntStat(int baseValue, int minValue = int.MinValue, int maxValue = int.MaxValue): base(baseValue, minValue, maxValue)
    {
    }

    protected override int GetModifiedStatValue()
    {
        int totalModifier = baseValue;

        for (int i = 0; i < modifiers.Count; i++)
        {
            totalModifier += modifiers[i].GetModifierValue(baseValue);
        }

        return Mathf.Clamp(totalModifier, _minValue, _maxValue);
    }
}
