/// <summary>
/// Callback that receives the game state entity and its level value.
/// </summary>
public interface ILevelListener {
    void OnLevel(GameStateEntity entity, int value);
}
