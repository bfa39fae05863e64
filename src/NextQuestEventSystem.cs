/*
 * Announces the next quest on a game-state entity: when NextQuest is added, each registered
 * listener receives the entity and the component's questID through OnNextQuest.
 */
using System.Collections.Generic;
using Entitas;

public sealed class NextQuestEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<INextQuestListener> _listenerBuffer;

    public NextQuestEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<INextQuestListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.NextQuest.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasNextQuest && entity.hasNextQuestListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.nextQuest;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.nextQuestListener.value);
            // Iterates the buffered copy, so a listener that unregisters itself or others during
            // its callback leaves this pass intact.
            foreach (var listener in _listenerBuffer) {
                listener.OnNextQuest(e, component.questID);
            }
        }
    }
}
