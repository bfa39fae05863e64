/*
 * Fires OnQuestControllerStarted for every listener on a quest entity once the
 * QuestControllerStarted flag is added; QuestControllerStartedRemovedEventSystem reports the
 * flag's removal.
 */
using System.Collections.Generic;
using Entitas;

public sealed class QuestControllerStartedEventSystem : ReactiveSystem<QuestEntity> {

    readonly List<IQuestControllerStartedListener> _listenerBuffer;

    public QuestControllerStartedEventSystem(Contexts contexts) : base(contexts.quest) {
        _listenerBuffer = new List<IQuestControllerStartedListener>();
    }

    protected override ICollector<QuestEntity> GetTrigger(IContext<QuestEntity> context) {
        return context.CreateCollector(QuestMatcher.QuestControllerStarted.Added());
    }

    protected override bool Filter(QuestEntity entity) {
        // Entities whose flag was cleared before execution, or which have no listener component,
        // are left out of the batch.
        return entity.isQuestControllerStarted && entity.hasQuestControllerStartedListener;
    }

    protected override void Execute(List<QuestEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.questControllerStartedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnQuestControllerStarted(e);
            }
        }
    }
}
