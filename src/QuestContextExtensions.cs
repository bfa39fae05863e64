/*
 * Registers quests as entities found by quest ID and issues start, abandon and complete commands
 * to them.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
// Context extensions are not code generated, but maintain the same syntax.
// This way we can maintain all context extensions in once place.

public static class QuestContextExtensions
{
    public static QuestEntity CreateQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.CreateEntity();
        entity.AddQuestID(questID);
        entity.isMainQuest = questID.isMainQuest;
        entity.isSideQuest = questID.isSideQuest;
        // Main and side flags come from the ID itself; the state begins with null and a new empty
        // string list.
        entity.AddQuestState(null, new List<string>());
        return entity;
    }

    public static QuestEntity StartQuest(this QuestContext context, QuestID questID)
    {
        // Looks the quest up by ID, so CreateQuest must have run for it first; otherwise the
        // lookup gives null and the Add call fails. A quest holds one pending command at a time,
        // since Entitas refuses to add a component already present.
        var entity = context.GetEntityWithQuestID(questID);
        entity.AddQuestCommand(QuestCommand.Start);
        return entity;
    }

    public static QuestEntity AbandonQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.GetEntityWithQuestID(questID);
        entity.AddQuestCommand(QuestCommand.Abandon);
        return entity;
    }

    public static QuestEntity CompleteQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.GetEntityWithQuestID(questID);
        entity.AddQuestCommand(QuestCommand.Complete);
        return entity;
    }

    public static QuestEntity CreateQuestUnit(this QuestContext context, string fsmVariableName, QuestID questID, GameEntity entity)
    {
        var unitEntity = context.CreateEntity();
        unitEntity.AddQuestUnit(questID, fsmVariableName, entity);
        return unitEntity;
    }
}
