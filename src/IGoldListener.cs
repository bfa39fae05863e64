/*
 * Callback that receives the game state entity and its gold amount.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IGoldListener {
    void OnGold(GameStateEntity entity, int value);
}
