/*
 * Callback that receives the game entity the Revived event concerns.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IRevivedListener {
    void OnRevived(GameEntity entity);
}
