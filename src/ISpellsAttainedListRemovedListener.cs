/*
 * Callback for when SpellsAttainedList is removed from a game state entity.
 */
using System.Collections.Generic;
using CatQuest.Data;

public interface ISpellsAttainedListRemovedListener {
    void OnSpellsAttainedListRemoved(GameStateEntity entity);
}
