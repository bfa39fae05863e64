/*
 * Quest ID as a primary index, so GetEntityWithQuestID returns one entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;

[Quest]
public class QuestIDComponent : IComponent
{
    [PrimaryEntityIndex]
    public QuestID value;
}
