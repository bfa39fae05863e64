/*
 * Callback that receives the game state entity and its GameMode.
 */
using CatQuest.Data;

public interface IGameModeListener {
    void OnGameMode(GameStateEntity entity, GameMode value);
}
