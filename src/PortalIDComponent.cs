/*
 * Gives a game-state entity a PortalID that is uniquely indexed for lookup.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class PortalIDComponent : IComponent
{
    [PrimaryEntityIndex]
    public PortalID value;
}
