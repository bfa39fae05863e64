/*
 * Unique data-less flag in the quest context, set or cleared as a whole.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Quest, Unique]
public class FinalQuestCompletedComponent : IComponent
{
    
}
