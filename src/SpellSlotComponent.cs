/*
 * Integer slot index component shared by the game-state and combat contexts.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Combat]
public class SpellSlotComponent : IComponent
{
    public int value;
}
