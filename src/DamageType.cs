/// <summary>
/// How a hit's damage was judged against its target.
/// </summary>
public enum DamageType
{
    None,
    Neutral,
    Weak,
    Strong,
    Shielded,
}
