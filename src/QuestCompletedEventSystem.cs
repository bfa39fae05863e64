/*
 * Notifies the listeners on a quest entity when it is flagged QuestCompleted, calling
 * OnQuestCompleted with the entity for each listener in turn.
 */
using System.Collections.Generic;
using Entitas;

public sealed class QuestCompletedEventSystem : ReactiveSystem<QuestEntity> {

    readonly List<IQuestCompletedListener> _listenerBuffer;

    public QuestCompletedEventSystem(Contexts contexts) : base(contexts.quest) {
        _listenerBuffer = new List<IQuestCompletedListener>();
    }

    protected override ICollector<QuestEntity> GetTrigger(IContext<QuestEntity> context) {
        return context.CreateCollector(QuestMatcher.QuestCompleted.Added());
    }

    protected override bool Filter(QuestEntity entity) {
        return entity.isQuestCompleted && entity.hasQuestCompletedListener;
    }

    protected override void Execute(List<QuestEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Copying first means a listener that removes itself on completion does not alter the
            // collection being looped over.
            _listenerBuffer.AddRange(e.questCompletedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnQuestCompleted(e);
            }
        }
    }
}
