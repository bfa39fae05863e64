/*
 * Shows or hides a quest's giver: its interactable, its child NPC spawners and its child quest
 * objects. It reacts to the quest controller starting or stopping and to changes of the current
 * quest. It also shows an objective tracker on itself while no quest is active and this quest is
 * the next one. Initialize registers the listeners and applies the present state at once. TearDown
 * hides everything instantly and removes the listeners.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

[RequireComponent(typeof(PlayMakerFSM), typeof(Interactable))]
public class QuestGiver : MonoBehaviour, ICurrentQuestListener, 
    INextQuestListener, IQuestControllerStartedListener, IQuestControllerStartedRemovedListener {

    [Required]
    [InlineEditor(Expanded = true)]
    public QuestID questID;

    [ReadOnly]
    [ShowInInspector]
    [SerializeField] private PlayMakerFSM fsm;

    [ReadOnly]
    [ShowInInspector]
    [SerializeField] private Interactable interactable;

    private NPCSpawner[] npcSpawners;

    private QuestObject[] questObjects;

    private TargetTrackerViewController tracker;

    private QuestEntity questEntity;

    #region Initialize

    public void Initialize() {

        // Inactive children are included, because each QuestObject deactivates itself in Awake.
        npcSpawners = gameObject.GetComponentsInChildren<NPCSpawner>(true);
        questObjects = gameObject.GetComponentsInChildren<QuestObject>(true);

        questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        questEntity.AddQuestControllerStartedListener(this);
        questEntity.AddQuestControllerStartedRemovedListener(this);

        Contexts.sharedInstance.gameState.currentQuestEntity.AddCurrentQuestListener(this);
        // Called directly so that the giver's visibility and tracker match the current game state
        // now, rather than waiting for the next change.
        OnCurrentQuest(Contexts.sharedInstance.gameState.currentQuestEntity, Contexts.sharedInstance.gameState.currentQuestEntity.currentQuest.questID);

        Contexts.sharedInstance.gameState.nextQuestEntity.AddNextQuestListener(this);
        OnNextQuest(Contexts.sharedInstance.gameState.nextQuestEntity, Contexts.sharedInstance.gameState.nextQuestEntity.nextQuest.questID);
    }

    /// <summary>
    /// Hides at once with no fade and removes the listeners added in Initialize.
    /// </summary>
    public void TearDown() {
        Disable(0);

        questEntity.RemoveQuestControllerStartedListener(this);
        questEntity.RemoveQuestControllerStartedRemovedListener(this);

        questEntity = null;

        Contexts.sharedInstance.gameState.currentQuestEntity.RemoveCurrentQuestListener(this);
        Contexts.sharedInstance.gameState.nextQuestEntity.RemoveNextQuestListener(this);

        // A tracker exists only while this quest is the tracked next quest.
        if (tracker != null) {
            tracker.Destroy();
            tracker = null;
        }
    }

    #endregion

    void IQuestControllerStartedListener.OnQuestControllerStarted(QuestEntity entity) {
        UpdateQuestGiver(0.3f);
    }

    void IQuestControllerStartedRemovedListener.OnQuestControllerStartedRemoved(QuestEntity entity) {
        UpdateQuestGiver(0.3f);
    }

    /// <summary>
    /// All callers pass 0.3 seconds, so visibility changes always fade.
    /// </summary>
    private void UpdateQuestGiver(float duration) {
        if (CanShow()) {
            Enable(duration);
        }
        else {
            Disable(duration);
        }
    }

    /// <summary>
    /// A quest that is started but whose controller is not running is always shown. Otherwise the
    /// giver is shown only when no quest is current, the quest is unlocked and it is not completed.
    /// For example, while another quest is current, an unlocked and uncompleted giver stays hidden.
    /// </summary>
    private bool CanShow() {
        // sub-quest must be visible
        var isQuestStarted = this.questEntity.isQuestStarted;
        var isQuestControllerStarted = this.questEntity.isQuestControllerStarted;
        if (isQuestStarted && !isQuestControllerStarted) {
            return true;
        }

        // otherwise the conditions to show is:
        // - no side quest is active
        // - prereq of quest is completed
        // - quest is not completed yet
        var noCurrentQuest = Contexts.sharedInstance.gameState.currentQuest.questID == null;
        // Unlocked means every prerequisite quest is completed, so a quest with an empty
        // prerequisite list is unlocked. A config flag can also unlock every quest.
        var isUnlocked = QuestHelper.IsUnlocked(questID);
        var isCompleted = QuestHelper.IsCompleted(questID);
        return noCurrentQuest && isUnlocked && !isCompleted;
    }

    /// <summary>
    /// A duration of 0 shows the quest objects instantly; any positive duration shows them with a
    /// single fade-in tick of that length. Spawners receive the duration unchanged.
    /// </summary>
    [Button]
    private void Enable(float fadeInDuration) {

        interactable.Activate();

        foreach (var npcSpawner in npcSpawners) {
            npcSpawner.Spawn(fadeInDuration);
        }

        foreach (var questObject in questObjects) {
            if (fadeInDuration > 0) {
                questObject.Show(1, fadeInDuration);
            }
            else {
                questObject.Show();
            }
        }
    }

    /// <summary>
    /// Mirrors Enable: 0 hides instantly, and a positive duration fades out in one tick before the
    /// object is deactivated.
    /// </summary>
    [Button]
    private void Disable(float fadeOutDuration) {
        interactable.Deactivate();

        foreach (var npcSpawner in npcSpawners) {
            npcSpawner.Despawn(fadeOutDuration);
        }

        foreach (var questObject in questObjects) {
            if (fadeOutDuration > 0) {
                questObject.Hide(1, fadeOutDuration);
            }
            else {
                questObject.Hide();
            }
        }
    }

    #region Listeners

    public void OnCurrentQuest(GameStateEntity entity, QuestID questID) {

        UpdateQuestGiver(0.3f);
        UpdateQuestTracker();
    }

    /// <summary>
    /// Only the tracker is refreshed here, because CanShow does not depend on the next quest.
    /// </summary>
    public void OnNextQuest(GameStateEntity entity, QuestID questID) {
        UpdateQuestTracker();
    }

    /// <summary>
    /// The tracker is always destroyed and then rebuilt only when needed. It exists only while no
    /// quest is current and this giver's quest is the next one.
    /// </summary>
    private void UpdateQuestTracker() {
        if (tracker != null) {
            tracker.Destroy();
            tracker = null;
        }

        var noCurrentQuest = Contexts.sharedInstance.gameState.currentQuest.questID == null;
        var isNextQuest = Contexts.sharedInstance.gameState.nextQuest.questID == this.questID;
        bool track = noCurrentQuest && isNextQuest;
        if (track) {
            tracker = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<TargetTrackerViewController>();
            tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.Objective, transform, 100f, true);
        }
    }

    private void OnEnable() {
        if (tracker != null) {
            tracker.TurnOn(true);
        }
    }

    private void OnDisable() {
        if (tracker != null) {
            tracker.TurnOn(false);
        }
    }

    #endregion
}
