/*
 * Reacts whenever an entity gains or loses the AI-player flag. It turns the unit view's collector
 * box on for non-AI players and off for AI players. Entities without a unit view controller are
 * skipped, and the filter accepts every collected entity.
 */
using Entitas;
using System.Collections.Generic;

public class PlayerCollectorSystem : Entitas.ReactiveSystem<GameEntity>
{
	public PlayerCollectorSystem(Contexts contexts) : base(contexts.game)
	{
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (var entity in entities) {
			if (entity.hasUnitViewController) {
				entity.unitViewController.value.SetCollectorboxEnabled(!entity.isAIPlayer);
			}
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return true;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AIPlayer.AddedOrRemoved());
	}
}
