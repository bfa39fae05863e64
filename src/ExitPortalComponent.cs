/*
 * Unique game-state component storing a single PortalID for the exit portal.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GameState, Unique]
public class ExitPortalComponent : IComponent {
    public PortalID portalID;
}
