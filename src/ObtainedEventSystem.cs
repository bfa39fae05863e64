/*
 * Fires OnObtained for every listener on a game-state entity that has just gained the Obtained
 * flag; the flag carries no data, so only the entity is passed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ObtainedEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IObtainedListener> _listenerBuffer;

    public ObtainedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IObtainedListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Obtained.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Tested again at run time: a flag cleared before execution, or a missing listener
        // component, means no callbacks.
        return entity.isObtained && entity.hasObtainedListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.obtainedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnObtained(e);
            }
        }
    }
}
