/// <summary>
/// A world grid that a grid layer belongs to.
/// </summary>
public interface IWorldGrid
{
}
