/*
 * Attaches an EquipmentPartType value to an entity in the game-state context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState]
public class EquipmentPartTypeComponent : IComponent {
    public EquipmentPartType value;
}
