/// <summary>
/// Callback that receives a game entity and its BehaviorTreeController value.
/// </summary>
public interface IBehaviorTreeControllerListener {
    void OnBehaviorTreeController(GameEntity entity, BehaviorTreeController value);
}
