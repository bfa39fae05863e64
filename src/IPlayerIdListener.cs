/*
 * Callback that receives a game entity and its player id.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IPlayerIdListener {
    void OnPlayerId(GameEntity entity, int value);
}
