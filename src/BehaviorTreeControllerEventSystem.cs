/*
 * When a game entity's BehaviorTreeController is added or replaced, each listener stored on that
 * same entity receives the entity and the controller value. Entities without a listener component,
 * or whose controller was removed before Execute, fail Filter and are skipped.
 */
using System.Collections.Generic;
using Entitas;

public sealed class BehaviorTreeControllerEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IBehaviorTreeControllerListener> _listenerBuffer;

    public BehaviorTreeControllerEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IBehaviorTreeControllerListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.BehaviorTreeController.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasBehaviorTreeController && entity.hasBehaviorTreeControllerListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.behaviorTreeController;
            // Iterating a copy lets a listener unsubscribe itself during the callback.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.behaviorTreeControllerListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnBehaviorTreeController(e, component.value);
            }
        }
    }
}
