/// <summary>
/// Runs the quest-completed and controller-started/removed event systems as one Feature, in the
/// order added.
/// </summary>
public sealed class QuestEventSystems : Feature {

    public QuestEventSystems(Contexts contexts) {
        Add(new QuestCompletedEventSystem(contexts));
        Add(new QuestControllerStartedEventSystem(contexts));
        Add(new QuestControllerStartedRemovedEventSystem(contexts));
    }
}
