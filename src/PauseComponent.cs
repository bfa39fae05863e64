/*
 * Unique game-state component holding the currently active PauseFlags.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public sealed class PauseComponent : IComponent
{
    public PauseFlags flags;
}
