/*
 * Sums the amounts of all experience pickups taken this frame and adds the total to the game-state
 * experience in one replace. Each consumed pickup is marked for cleanup.
 */
using Entitas;

public class CollectExpSystem : IExecuteSystem
{
	private GameStateContext gameStateContext;
	private GameContext gameContext;
	private IGroup<GameEntity> takenExp;

	private GameEntity player1Entity;
    private GameEntity player2Entity;

	private int expCollected = 0;

	public CollectExpSystem(Contexts contexts)
	{
		gameStateContext = contexts.gameState;
		gameContext = contexts.game;
		takenExp = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.CollectibleExp, GameMatcher.CollectibleAmount, GameMatcher.CollectibleTaken));
	}

	public void Execute()
	{
		// Returning early on frames with no pickups avoids replacing the experience component with
		// an unchanged value.
		if (takenExp.count == 0) {
			return;
		}

		// The running total is a field, so it is reset here and does not carry over from the last
		// frame.
		expCollected = 0;

		foreach (var entity in takenExp) {
			expCollected += entity.collectibleAmount.value;
			entity.markedForCleanup = true;
		}

		gameStateContext.ReplaceExperience(expCollected + gameStateContext.experience.value);
	}
}
