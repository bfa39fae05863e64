/// <summary>
/// A game object placed on the world grid, as its wrapper pool holds it.
/// </summary>
public class CQ1GameEntity
{
}
