/*
 * Data-less flag on quest entities with per-entity change listeners.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Quest, Event(EventTarget.Self)]
public class QuestCompletedComponent : IComponent
{
    
}
