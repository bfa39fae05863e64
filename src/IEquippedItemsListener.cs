/*
 * Callback that receives the game state entity plus the cat's and dog's equipped-item arrays.
 */
using CatQuest.Data;

public interface IEquippedItemsListener {
    void OnEquippedItems(GameStateEntity entity, EquippedItem[] cat, EquippedItem[] dog);
}
