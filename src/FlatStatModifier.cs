/// <summary>
/// Modifier that adds a fixed amount whatever the base is; the float overload returns the same
/// integer as a float.
/// </summary>
public class FlatStatModifier : StatModifier
{
    private int modifierValue;

    public FlatStatModifier(int modifierValue)
    {
        this.modifierValue = modifierValue;
    }

    public override int GetModifierValue(int baseValue)
    {
        return modifierValue;
    }

    public override float GetModifierValue(float baseValue)
    {
        return modifierValue;
    }
}
