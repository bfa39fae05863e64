/*
 * Unique game-state pair of EquippedItem arrays that raises a self-targeted event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[GameState, Unique, Event(EventTarget.Self)]
public class EquippedItemsComponent : IComponent
{
	public EquippedItem[] cat;
	public EquippedItem[] dog;
}
