/// <summary>
/// Base modifier whose overloads return the base unchanged, so a plain instance added to a stat
/// adds the base again and doubles it.
/// </summary>
public class StatModifier
{
    public virtual int GetModifierValue(int baseValue)
    {
        return baseValue;
    }

    public virtual float GetModifierValue(float baseValue)
    {
        return baseValue;
    }
}
