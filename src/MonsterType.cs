/// <summary>
/// Monster families, as named by their unit data.
/// </summary>
public enum MonsterType
{
    Basic,
    Flying,
    Flying2,
    Shooter,
    Dragon,
    Water,
    Humanoid,
    Aelius,
}
