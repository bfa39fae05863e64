/*
 * Unique game-state component holding the current SavedGame object.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class SavedGameComponent : IComponent {
    public SavedGame value;
}
