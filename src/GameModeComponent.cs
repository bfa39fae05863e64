/*
 * Unique game-state GameMode value that raises a self-targeted event when set.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique, Event(EventTarget.Self)]
public class GameModeComponent : IComponent {
    public GameMode value;
}
