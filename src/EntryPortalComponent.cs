/*
 * Unique game-state component storing a single PortalID for the entry portal.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GameState, Unique]
public class EntryPortalComponent : IComponent {
    public PortalID portalID;
}
