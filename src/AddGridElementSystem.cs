/*
 * Reacts to entities gaining the GridElement flag. Each one still flagged when the system runs
 * gets its wrapper from the pool on the worldGrid context, and the grid places that wrapper in a
 * cell by its position.
 */
using System.Collections.Generic;
using Entitas; 

public class AddGridElementSystem : ReactiveSystem<GameEntity>
{
	Contexts contexts;

	public AddGridElementSystem(Contexts contexts) : base(contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach(GameEntity entity in entities)
		{
			var elementWrapper = contexts.worldGrid.cQ1GameEntityWrapperPool.value.GetWrapper(entity);

			contexts.worldGrid.cQ1Grid.value.AddElement(elementWrapper);
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		// An entity whose flag was cleared again after being collected is skipped.
		return entity.isGridElement;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.GridElement.Added());
	}
}
