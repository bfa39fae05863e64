/*
 * Unique flag component in game state that raises a self-targeted event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique, Event(EventTarget.Self)]
public class Player1CatComponent : IComponent {}
