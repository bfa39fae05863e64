/*
 * Callback that receives the game entity the Killed event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IKilledListener {
    void OnKilled(GameEntity entity);
}
