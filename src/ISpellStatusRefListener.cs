/*
 * Callback that receives a game entity and its list of spell status stack entries.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface ISpellStatusRefListener {
    void OnSpellStatusRef(GameEntity entity, List<SpellStatusStackEntry> entries);
}
