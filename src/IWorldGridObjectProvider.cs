/// <summary>
/// Supplies the objects of a grid layer.
/// </summary>
public interface IWorldGridObjectProvider
{
}
