/*
 * Float stat whose value is the base plus each modifier's contribution, clamped to the min and
 * max. For example, base 10 with a 0.5 multiply modifier and a flat 2 gives 10 + 5 + 2 = 17.
 */
using UnityEngine;

public class FloatStat : Stat<float>
{
    public FloatStat(float baseValue, float minValue = float.MinValue, float maxValue = float.MaxValue): base(baseValue, minValue, maxValue)
    {
    }

    protected override float GetModifiedStatValue()
    {
        float totalModifier = baseValue;

        for (int i = 0; i < modifiers.Count; i++)
        {
            // Each modifier works from baseValue, not the running total, so percentages add up
            // instead of compounding.
            totalModifier += modifiers[i].GetModifierValue(baseValue);
        }

        return Mathf.Clamp(totalModifier, _minValue, _maxValue);
    }
}
