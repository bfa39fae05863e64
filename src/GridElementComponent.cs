using Entitas;

/// <summary>
/// Marks a game entity that is placed on the world grid.
/// </summary>
[Game]
public sealed class GridElementComponent : IComponent {
}
