/*
 * Callback that receives the game state entity and a CQ2.Environment value.
 */
using CQ2;

public interface IEnvironmentListener {
    void OnEnvironment(GameStateEntity entity, CQ2.Environment value);
}
