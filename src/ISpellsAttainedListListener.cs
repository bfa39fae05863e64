/*
 * Callback that receives the game state entity and its list of attained spells.
 */
using System.Collections.Generic;
using CatQuest.Data;

public interface ISpellsAttainedListListener {
    void OnSpellsAttainedList(GameStateEntity entity, List<SpellAttained> value);
}
