/*
 * Callback that receives the game entity the InCombatMode event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IInCombatModeListener {
    void OnInCombatMode(GameEntity entity);
}
