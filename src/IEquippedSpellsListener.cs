/*
 * Callback that receives the game state entity plus the cat's and dog's equipped-spell arrays.
 */
using CatQuest.Data;

public interface IEquippedSpellsListener {
    void OnEquippedSpells(GameStateEntity entity, SpellAttained[] catSpells, SpellAttained[] dogSpells);
}
