/*
 * Callback for when PlayerId is removed from a game entity.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IPlayerIdRemovedListener {
    void OnPlayerIdRemoved(GameEntity entity);
}
