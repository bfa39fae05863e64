/*
 * Game-state component pairing a PauseCommand with the PauseFlags it applies to.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class PauseCommandComponent : IComponent {
    public PauseCommand command;
    public PauseFlags flags;
}
