/// <summary>
/// Callback for when QuestControllerStarted is removed from a quest entity.
/// </summary>
public interface IQuestControllerStartedRemovedListener {
    void OnQuestControllerStartedRemoved(QuestEntity entity);
}
