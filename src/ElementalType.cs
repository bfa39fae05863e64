/// <summary>
/// The element of a spell, weapon or hit.
/// </summary>
public enum ElementalType
{
    Neutral,
    Physical,
    Fire,
    Ice,
    Lightning,
    Arcane,
    Royal,
}
