/*
 * Callback that receives the game state entity the Destroyed event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IGameStateDestroyedListener {
    void OnDestroyed(GameStateEntity entity);
}
