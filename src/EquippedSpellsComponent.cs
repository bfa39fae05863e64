/*
 * Unique game-state pair of SpellAttained arrays that raises a self-targeted event when set.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[GameState, Unique, Event(EventTarget.Self)]
public class EquippedSpellsComponent : IComponent
{
    public SpellAttained[] catSpells;
    public SpellAttained[] dogSpells;
}
