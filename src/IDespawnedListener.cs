/*
 * Callback that receives the game entity the Despawned event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IDespawnedListener {
    void OnDespawned(GameEntity entity);
}
