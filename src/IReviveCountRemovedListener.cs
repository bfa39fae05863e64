/*
 * Callback for when ReviveCount is removed from a game entity.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IReviveCountRemovedListener {
    void OnReviveCountRemoved(GameEntity entity);
}
