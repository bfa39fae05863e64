/*
 * Unique game-state list of SpellAttained values, raising self-targeted events on add or removal.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
[Event(EventTarget.Self), Event(EventTarget.Self, EventType.Removed)]
public class SpellsAttainedListComponent : IComponent {
    public List<SpellAttained> value;
}
