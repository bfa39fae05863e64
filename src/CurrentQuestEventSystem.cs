/*
 * Calls every current-quest listener on a game-state entity, passing the quest ID, whenever that
 * entity's current-quest component is added or replaced. The collector holds each entity once, so
 * each entity's listeners run at most once per run.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;

public sealed class CurrentQuestEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<ICurrentQuestListener> _listenerBuffer;

    public CurrentQuestEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<ICurrentQuestListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.CurrentQuest.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasCurrentQuest && entity.hasCurrentQuestListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.currentQuest;
            _listenerBuffer.Clear();
            // The listeners are copied first so that a callback can add or remove listeners on
            // this entity without changing the list being looped over.
            _listenerBuffer.AddRange(e.currentQuestListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnCurrentQuest(e, component.questID);
            }
        }
    }
}
