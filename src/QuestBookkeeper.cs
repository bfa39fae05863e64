/*
 * Shows or hides a quest sign and its interactable depending on whether the current quest's
 * controller has started. It listens to current-quest changes on the game state, and on each
 * change moves its started and started-removed listeners from the old quest entity to the new one.
 * Every one of these events re-evaluates visibility and fades the quest objects in or out.
 * OnDestroy removes all listeners so destroyed objects are not called back.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using CatQuest.Data;

[RequireComponent(typeof(PlayMakerFSM), typeof(Interactable))]
public class QuestBookkeeper : MonoBehaviour, ICurrentQuestListener, IQuestControllerStartedListener, IQuestControllerStartedRemovedListener
{
    [ReadOnly, ShowInInspector] PlayMakerFSM fsm;
    [ReadOnly, ShowInInspector] Interactable interactable;

    QuestObject[] questObjects;

    QuestEntity questEntity;

    void Awake()
    {
        fsm = GetComponent<PlayMakerFSM>();
        interactable = GetComponent<Interactable>();

        // Collected once, including inactive children, so quest objects added later are not
        // managed.
        questObjects = gameObject.GetComponentsInChildren<QuestObject>(true);

        Contexts.sharedInstance.gameState.currentQuestEntity.AddCurrentQuestListener(this);
        // Applied immediately so the sign matches the state that was already current before this
        // object existed.
        OnCurrentQuest(Contexts.sharedInstance.gameState.currentQuestEntity, Contexts.sharedInstance.gameState.currentQuestEntity.currentQuest.questID);
    }

    void OnDestroy()
    {
        Contexts.sharedInstance.gameState.currentQuestEntity.RemoveCurrentQuestListener(this);
        if (questEntity != null)
        {
            questEntity.RemoveQuestControllerStartedListener(this);
            questEntity.RemoveQuestControllerStartedRemovedListener(this);
        }
    }

    bool CanShow()
    {
        // A null current quest means no quest, which always hides the sign.
        var showSignCondition = Contexts.sharedInstance.gameState.currentQuest.questID != null;
        if (showSignCondition)
        {
            var questID = Contexts.sharedInstance.gameState.currentQuest.questID;
            // Looked up through the primary entity index on QuestID, so exactly one quest entity
            // per ID is expected.
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
            return questEntity.isQuestControllerStarted;
        }
        return false;
    }

    void UpdateBookkeeper()
    {
        if (CanShow())
        {
            // Called on every update even when already shown, so each event restarts a 0.3 second
            // fade.
            Enable(0.3f);
        }
        else
        {
            Disable(0.3f);
        }
    }

    void Enable(float fadeInDuration)
    {
        interactable.Activate();
        foreach (var questObject in questObjects)
        {
            // A duration of zero or less switches to the instant Show and Hide overloads.
            if (fadeInDuration > 0)
                questObject.Show(1, fadeInDuration);
            else
                questObject.Show();
        }
    }

    void Disable(float fadeOutDuration)
    {
        interactable.Deactivate();
        foreach (var questObject in questObjects)
        {
            if (fadeOutDuration > 0)
                questObject.Hide(1, fadeOutDuration);
            else
                questObject.Hide();
        }
    }

    public void OnCurrentQuest(GameStateEntity entity, QuestID questID)
    {
        // Detach from the previous quest first, or its started events would keep updating this
        // sign.
        if (questEntity != null)
        {
            questEntity.RemoveQuestControllerStartedListener(this);
            questEntity.RemoveQuestControllerStartedRemovedListener(this);
        }

        if (questID != null)
        {
            questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
            questEntity.AddQuestControllerStartedListener(this);
            questEntity.AddQuestControllerStartedRemovedListener(this);
        }
        else
        {
            // Clearing the reference keeps OnDestroy from unsubscribing a quest that is no longer
            // followed.
            questEntity = null;
        }

        UpdateBookkeeper();
    }

    void IQuestControllerStartedListener.OnQuestControllerStarted(QuestEntity entity)
    {
        UpdateBookkeeper();
    }

    void IQuestControllerStartedRemovedListener.OnQuestControllerStartedRemoved(QuestEntity entity)
    {
        UpdateBookkeeper();
    }
}
