/*
 * Unique game-state component holding the inventory's list of ItemData.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public class InventoryComponent : IComponent {
    public List<ItemData> items;
}
