/*
 * Attaches an EquipmentItemData value to an entity in the game-state context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class EquipmentItemDataComponent : IComponent {
    public EquipmentItemData value;
}
