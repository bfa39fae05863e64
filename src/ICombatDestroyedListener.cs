/*
 * Callback that receives the combat entity the Destroyed event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface ICombatDestroyedListener {
    void OnDestroyed(CombatEntity entity);
}
