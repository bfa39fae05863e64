/*
 * Attaches an ItemData value to an entity in the game-state context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class ItemDataComponent : IComponent {
    public ItemData value;
}
