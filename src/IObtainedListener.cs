/*
 * Callback that receives the game state entity the Obtained event concerns.
 */
using CatQuest.Data;

public interface IObtainedListener {
    void OnObtained(GameStateEntity entity);
}
