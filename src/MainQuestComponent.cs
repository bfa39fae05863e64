/*
 * Data-less flag in the quest context marking a quest entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Quest]
public class MainQuestComponent : IComponent
{
}
