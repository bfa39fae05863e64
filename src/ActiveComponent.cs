using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Marks a unit or a grid element as active. Shared by the Game and WorldGrid contexts, so its
/// listeners are named GameActive and WorldGridActive.
/// </summary>
[Game, WorldGrid]
[Event(EventTarget.Self)]
public sealed class ActiveComponent : IComponent {
}
