/*
 * Callback that receives the game state entity and the current QuestID.
 */
using CatQuest.Data;

public interface ICurrentQuestListener {
    void OnCurrentQuest(GameStateEntity entity, QuestID questID);
}
