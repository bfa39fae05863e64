/*
 * Gives a game-state entity a TriggerID that is uniquely indexed for lookup.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class ChestIDComponent : IComponent
{
    [PrimaryEntityIndex]
    public TriggerID value;
}
