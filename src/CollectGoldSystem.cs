/*
 * Sums the amounts of all gold pickups taken this frame, marks each one for cleanup, and adds the
 * total to the game-state gold in one replace. On frames with no taken gold, this does nothing.
 */
using Entitas;

public class CollectGoldSystem : IExecuteSystem
{
	private readonly GameStateContext gameStateContext;
	private IGroup<GameEntity> takenGold;
	private int collected;

	public CollectGoldSystem(Contexts contexts)
	{
		gameStateContext = contexts.gameState;
		takenGold = contexts.game
			.GetGroup(GameMatcher.AllOf(GameMatcher.CollectibleGold, GameMatcher.CollectibleAmount, GameMatcher.CollectibleTaken));
	}

	public void Execute()
	{
		if (takenGold.count == 0) {
			return;
		}

		collected = 0;

		foreach (var entity in takenGold) {
			collected += entity.collectibleAmount.value;
			entity.markedForCleanup = true;
		}

		gameStateContext.ReplaceGold(gameStateContext.gold.value + collected);
	}
}
