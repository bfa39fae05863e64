/*
 * Handles each PushGridStateCommand entity on the worldGrid context and then destroys it. Every
 * grid element is tagged with GridState holding the current layer, then deactivated and unflagged.
 * Monsters get an immediate despawn command, and NPCs have their view deactivated. The layer is
 * then incremented.
 */
using System.Collections.Generic;
using Entitas;

public class PushGridStateSystem : ReactiveSystem<WorldGridEntity>, IInitializeSystem
{
	Contexts contexts;

	List<GameEntity> entities = new List<GameEntity>();

	IGroup<GameEntity> elements;

	public PushGridStateSystem(Contexts contexts) : base(contexts.worldGrid)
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
			PushGridState();

			entity.Destroy();
		}
	}

	void PushGridState()
	{
		elements.GetEntities(entities);

		foreach (GameEntity entity in entities)
		{
			// Must use the value before the increment below, since PopGridStateSystem decrements
			// first and restores entities by that value.
			entity.AddGridState(contexts.worldGrid.gridLayer.value);

			entity.isActive = false;
			entity.isGridElement = false;

			if (entity.isMonster)
			{
				entity.ReplaceDespawnCommand(0f);
			}

			if (entity.isNPC)
			{
				entity.unitViewController.value.Deactivate(0f, false);
			}
		}

		contexts.worldGrid.gridLayer.value++;
	}

	protected override bool Filter(WorldGridEntity entity)
	{
		return entity.isPushGridStateCommand;
	}

	protected override ICollector<WorldGridEntity> GetTrigger(IContext<WorldGridEntity> context)
	{
		return context.CreateCollector(WorldGridMatcher.PushGridStateCommand);
	}
}
