/*
 * Unique game-state dictionary mapping each PortalID to its PortalTrigger.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class PortalIndexComponent : IComponent {
    public Dictionary<PortalID, PortalTrigger> value;
}
