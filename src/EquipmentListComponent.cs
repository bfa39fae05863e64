/*
 * Unique game-state component holding the list of Equipment values.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class EquipmentListComponent : IComponent {
    public List<Equipment> value;
}
