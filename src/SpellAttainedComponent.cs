/*
 * Attaches a SpellAttained value to an entity in the game-state context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class SpellAttainedComponent : IComponent {
    public SpellAttained value;
}
