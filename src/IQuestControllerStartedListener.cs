/// <summary>
/// Callback that receives the quest entity the QuestControllerStarted event concerns.
/// </summary>
public interface IQuestControllerStartedListener {
    void OnQuestControllerStarted(QuestEntity entity);
}
