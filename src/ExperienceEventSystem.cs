/*
 * Passes a game-state entity's experience value to its experience listeners whenever that
 * component is added or replaced.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ExperienceEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IExperienceListener> _listenerBuffer;

    public ExperienceEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IExperienceListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Experience.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasExperience && entity.hasExperienceListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.experience;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.experienceListener.value);
            foreach (var listener in _listenerBuffer) {
                // The component was read before the loop, so every listener in this batch gets the
                // same value even if a callback replaces it.
                listener.OnExperience(e, component.value);
            }
        }
    }
}
