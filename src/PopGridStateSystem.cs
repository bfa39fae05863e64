/*
 * Handles each PopGridStateCommand entity on the worldGrid context and then destroys it. Every
 * current grid element is deactivated and unflagged, and monsters get an immediate despawn
 * command. The layer is then decremented, and the entities saved with that layer's GridState
 * become grid elements again with their GridState removed, reversing PushGridStateSystem's steps.
 */
using System.Collections.Generic;
using Entitas;

public class PopGridStateSystem : ReactiveSystem<WorldGridEntity>, IInitializeSystem
{
	Contexts contexts;

	List<GameEntity> entities = new List<GameEntity>();

	IGroup<GameEntity> elements;

	public PopGridStateSystem(Contexts contexts) : base(contexts.worldGrid)
	{
		this.contexts = contexts;
	}

	public void Initialize()
	{
		elements = contexts.game.GetGroup(GameMatcher.GridElement);
	}

	protected override void Execute(List<WorldGridEntity> entities)
	{
		foreach(WorldGridEntity entity in entities)
		{
			PopGridState();

			entity.Destroy();
		}
	}

	void PopGridState()
	{
		elements.GetEntities(entities);

		foreach(GameEntity entity in entities)
		{
			entity.isActive = false;
			entity.isGridElement = false;

			if (entity.isMonster)
			{
				entity.ReplaceDespawnCommand(0f);
			}
		}

		contexts.worldGrid.gridLayer.value--;

		RestoreGridState();
	}

	void RestoreGridState()
	{
		// The shared buffer still holds the elements just unflagged, so it must be emptied first.
		entities.Clear();

		entities.AddRange(contexts.game.GetEntitiesWithGridState(contexts.worldGrid.gridLayer.value));

		foreach(GameEntity entity in entities)
		{
			entity.isGridElement = true;
			entity.RemoveGridState();
		}
	}

	protected override bool Filter(WorldGridEntity entity)
	{
		return entity.isPopGridStateCommand;
	}

	protected override ICollector<WorldGridEntity> GetTrigger(IContext<WorldGridEntity> context)
	{
		return context.CreateCollector(WorldGridMatcher.PopGridStateCommand);
	}
}
