/// <summary>
/// The two player characters.
/// </summary>
public enum PlayerCharacter
{
    Cat,
    Dog,
}
