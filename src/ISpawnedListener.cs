/*
 * Callback that receives the game entity the Spawned event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface ISpawnedListener {
    void OnSpawned(GameEntity entity);
}
