/*
 * Attaches an integer level to an entity in the game-state context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class InventoryLevelComponent : IComponent {
    public int value;
}
