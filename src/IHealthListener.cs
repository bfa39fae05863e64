/*
 * Called by HealthEventSystem with the game entity and its new health value.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IHealthListener {
    void OnHealth(GameEntity entity, int value);
}
