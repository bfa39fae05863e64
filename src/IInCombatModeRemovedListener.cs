/*
 * Callback for when InCombatMode is removed from a game entity.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IInCombatModeRemovedListener {
    void OnInCombatModeRemoved(GameEntity entity);
}
