/*
 * Callback that receives the game entity the Destroyed event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IGameDestroyedListener {
    void OnDestroyed(GameEntity entity);
}
