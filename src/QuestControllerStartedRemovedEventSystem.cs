/*
 * Reports removal of the QuestControllerStarted flag from a quest entity by calling
 * OnQuestControllerStartedRemoved on each of the entity's removed-listeners.
 */
using System.Collections.Generic;
using Entitas;

public sealed class QuestControllerStartedRemovedEventSystem : ReactiveSystem<QuestEntity> {

    readonly List<IQuestControllerStartedRemovedListener> _listenerBuffer;

    public QuestControllerStartedRemovedEventSystem(Contexts contexts) : base(contexts.quest) {
        _listenerBuffer = new List<IQuestControllerStartedRemovedListener>();
    }

    protected override ICollector<QuestEntity> GetTrigger(IContext<QuestEntity> context) {
        return context.CreateCollector(QuestMatcher.QuestControllerStarted.Removed());
    }

    protected override bool Filter(QuestEntity entity) {
        // The negated flag check drops entities that were started again before this ran, so no
        // stale removal is reported.
        return !entity.isQuestControllerStarted && entity.hasQuestControllerStartedRemovedListener;
    }

    protected override void Execute(List<QuestEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Cleared for each entity, so listeners of one entity are never called for another.
            _listenerBuffer.AddRange(e.questControllerStartedRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnQuestControllerStartedRemoved(e);
            }
        }
    }
}
