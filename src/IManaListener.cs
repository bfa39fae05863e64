/*
 * Callback that receives a game entity and its mana value.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IManaListener {
    void OnMana(GameEntity entity, int value);
}
