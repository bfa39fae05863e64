/*
 * Gives a game-state entity a KeyID that is uniquely indexed for lookup.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class KeyIDComponent : IComponent
{
    [PrimaryEntityIndex]
    public KeyID value;
}
