/*
 * Callback that receives a game entity and its revive count.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IReviveCountListener {
    void OnReviveCount(GameEntity entity, int value);
}
