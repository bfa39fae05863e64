/// <summary>
/// The size of a world grid.
/// </summary>
public struct TypeGridSize
{
}
