using Entitas;
using CatQuest.Data;

/// <summary>
/// Holds a SpellData reference, registered in both game-state and combat contexts.
/// </summary>
[GameState, Combat]
public class SpellDataComponent : IComponent {
    public SpellData data;
}
