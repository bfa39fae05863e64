/*
 * Single game-state value naming the next quest, with per-entity change listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[GameState, Unique, Event(EventTarget.Self)]
public class NextQuestComponent : IComponent
{
    public QuestID questID;
}
