/*
 * Saves quest IDs by Guid and resolves them through QuestDatabase when loading.
 */
using CatQuest.Data;

public class QuestIDSerializationSurrogate: BaseSerializationSurrogate<QuestDatabase, QuestID>{

    public QuestIDSerializationSurrogate(){

    }

    protected override QuestDatabase Instance {
        get { return QuestDatabase.Instance; }
    }
}
