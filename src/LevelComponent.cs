/*
 * Unique game-state integer whose setting or replacement raises a self-targeted event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique, Event(EventTarget.Self)]
public sealed class LevelComponent : IComponent
{
    public int value;
}
