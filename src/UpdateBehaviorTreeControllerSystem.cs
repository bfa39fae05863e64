/*
 * Gives each active entity that holds a controller one manual tick of its behavior tree per
 * Execute; inactive entities keep their controller but are not ticked.
 */
using Entitas;

public class UpdateBehaviorTreeControllerSystem : IExecuteSystem
{
    IGroup<GameEntity> agents;

	public UpdateBehaviorTreeControllerSystem(Contexts contexts)
	{
        agents = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Active, GameMatcher.BehaviorTreeController));
	}

    public void Execute()
    {
        foreach (var e in agents)
        {
			e.behaviorTreeController.value.Tick();
		}
    }
}
