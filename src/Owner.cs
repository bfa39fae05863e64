/// <summary>
/// The player character an item or spell is equipped on; None when nobody has it.
/// </summary>
public enum Owner
{
    None,
    Cat,
    Dog,
}
