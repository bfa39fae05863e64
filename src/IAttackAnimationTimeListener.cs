/*
 * Callback that receives a game entity and a float attack animation time.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IAttackAnimationTimeListener {
    void OnAttackAnimationTime(GameEntity entity, float value);
}
