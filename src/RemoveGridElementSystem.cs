/*
 * When an entity loses the GridElement flag and is still unflagged at run time, its wrapper is
 * removed from its cell and destroyed.
 */
using System.Collections.Generic;
using Entitas; 

public class RemoveGridElementSystem : ReactiveSystem<GameEntity>
{
	Contexts contexts;

	public RemoveGridElementSystem(Contexts contexts) : base(contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity entity in entities)
		{
			var elementWrapper = contexts.worldGrid.cQ1GameEntityWrapperPool.value.GetWrapper(entity);

			// A wrapper not yet placed in a cell has no cell and skips removal.
			elementWrapper.cell?.RemoveElement(elementWrapper);

			elementWrapper.Destroy();
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return !entity.isGridElement;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.GridElement.Removed());
	}
}
