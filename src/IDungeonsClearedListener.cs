/*
 * Callback that receives the game state entity and the dungeons-cleared count.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IDungeonsClearedListener {
    void OnDungeonsCleared(GameStateEntity entity, int value);
}
