/*
 * Unique game-state component holding a list of TriggerID values.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class ChestsCollectedComponent : IComponent {
    public List<TriggerID> value;
}
