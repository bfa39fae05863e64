/*
 * Groups the generated event systems of the game, game-state, quest, combat and world-grid
 * contexts into one feature, added in that order.
 */
using Entitas;

public class EventSystems : Feature
{
	public EventSystems(Contexts contexts)
	{
        Add(new GameEventSystems(contexts));
        Add(new GameStateEventSystems(contexts));
        Add(new QuestEventSystems(contexts));
        Add(new CombatEventSystems(contexts));
        Add(new WorldGridEventSystems(contexts));
	}
}
