/*
 * Reacts to input entities that gain an InputAxis component. The collector gathers them, Filter
 * keeps those that still have the axis, and Execute receives the list.
 */
using System.Collections.Generic;
using Entitas;

//Debug system
public sealed class DebugRewiredSystem : ReactiveSystem<InputEntity>
{
	public DebugRewiredSystem(Contexts contexts) : base(contexts.input)
	{
	}

	protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
	{
		return context.CreateCollector(InputMatcher.InputAxis);
	}

	protected override bool Filter(InputEntity entity)
	{
		return entity.hasInputAxis;
	}

	protected override void Execute(List<InputEntity> entities)
	{
	}
}
