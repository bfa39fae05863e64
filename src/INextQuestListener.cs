/*
 * Callback that receives the game state entity and the next QuestID.
 */
using CatQuest.Data;

public interface INextQuestListener {
    void OnNextQuest(GameStateEntity entity, QuestID questID);
}
