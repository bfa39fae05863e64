/*
 * Reacts to the GameOver component on game-state entities. A true value queues a Set command to
 * InputState.None and restores each monster's health to its stats value, while a false value
 * queues a Set to World. Removals of the component are collected but filtered out.
 */
using System.Collections.Generic;
using Entitas;

public class GameOverSystem : ReactiveSystem<GameStateEntity>
{
    InputContext inputContext;
    IGroup<GameEntity> monsters;

    public GameOverSystem(Contexts contexts) : base(contexts.gameState) {
        inputContext = contexts.input;
        monsters = contexts.game.GetGroup(GameMatcher.Monster);
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var gameState in entities) {

            var gameOver = gameState.gameOver.value;

            if (gameOver) {
                // Set rather than Push, so any stacked states are discarded and None becomes the
                // only entry.
                inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

                foreach (var monster in monsters)
                {
                    monster.ReplaceHealth(monster.stats.health.Value);
                }
            } else {
                inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            }
        }
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasGameOver;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.GameOver.AddedOrRemoved());
    }
}
