/// <summary>
/// Groups the behavior-tree systems in run order: pools are created first, then trees are ticked,
/// then the player, companion and monster systems set or replace AIBehavior, and the removal system
/// runs before the one that adds controllers.
/// </summary>
public class AIViewLogicSystems : Feature
{
    public AIViewLogicSystems(Contexts contexts)
    {
        Add(new InitializeBehaviorManagerSystem(contexts));
        Add(new UpdateBehaviorTreeControllerSystem(contexts));
        Add(new SetPlayerBehaviorControllerForInputTypeSystem(contexts));
        Add(new SetPlayerBehaviorControllerSystem(contexts));
        Add(new SetCompanionBehaviorControllerSystem(contexts));
        Add(new SetMonsterBehaviorControllerSystem(contexts));
        Add(new RemoveAIBehaviorSystem(contexts));
        Add(new AddAIBehaviorSystem(contexts));
    }
}
