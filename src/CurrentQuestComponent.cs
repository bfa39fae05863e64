/*
 * Single game-state value naming the current quest, with per-entity change listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[GameState, Unique, Event(EventTarget.Self)]
public class CurrentQuestComponent : IComponent
{
    public QuestID questID;
}
