/// <summary>
/// Supplies the tiles of a grid layer.
/// </summary>
public interface IWorldGridTileProvider
{
}
