/*
 * Callback for when Obtained is removed from a game state entity.
 */
using CatQuest.Data;

public interface IObtainedRemovedListener {
    void OnObtainedRemoved(GameStateEntity entity);
}
