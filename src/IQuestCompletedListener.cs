/// <summary>
/// Callback that receives the quest entity the QuestCompleted event concerns.
/// </summary>
public interface IQuestCompletedListener {
    void OnQuestCompleted(QuestEntity entity);
}
