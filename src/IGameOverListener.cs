/// <summary>
/// Callback that receives the game state entity and the game-over flag.
/// </summary>
public interface IGameOverListener {
    void OnGameOver(GameStateEntity entity, bool value);
}
