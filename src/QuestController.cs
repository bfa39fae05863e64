/*
 * Ties a PlayMaker state machine to one quest entity, so that the quest's progress survives saving
 * and loading and can be undone. Each state change is recorded as the entity's current state plus
 * an ordered history of the states left behind. LoadQuestController replays Load on the actions of
 * each state in the history and points the FSM at the saved state, and StartQuestController then
 * enables the FSM. EndQuestController ends the current state and then the history, newest first.
 * OnDisable and OnEnable pause and resume the same states in mirrored order. Trackers are pooled
 * objective markers kept per target transform.
 */
using CatQuest.Data;
using DG.Tweening;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

[RequireComponent(typeof(PlayMakerFSM))]
[Quest]
public class QuestController : MonoBehaviour {

    [Required]
    [InlineEditor(Expanded = true)]
    public QuestID questID;

    /// <summary>
    /// Kept disabled from Awake until StartQuestController, so no state runs before the saved
    /// history has been replayed.
    /// </summary>
    [ReadOnly] public PlayMakerFSM fsm;

    /// <summary>
    /// Set only between StartQuestController and EndQuestController; OnDisable and the state
    /// callback depend on it.
    /// </summary>
    private QuestEntity questEntity;

    /// <summary>
    /// Holds the authored start state, because LoadQuestController overwrites StartState with the
    /// saved state and ResetQuestController must put it back.
    /// </summary>
    private string cachedStartState;

    /// <summary>
    /// One tracker per tracked transform; they are switched on and off with this component and
    /// destroyed only by UntrackObjective.
    /// </summary>
    Dictionary<Transform, TargetTrackerViewController> trackers = new Dictionary<Transform, TargetTrackerViewController>();

    #region Monobehaviour

    private void Awake() {
        fsm.enabled = false;
        cachedStartState = fsm.Fsm.StartState;
    }

    private void OnDestroy() {
    }

    #endregion

    #region Controller

    /// <summary>
    /// With no saved state, the authored start state becomes current and the history is cleared.
    /// Otherwise each history state's actions are loaded in the order they were entered. For
    /// example, history [A, B] with current C loads A, then B, and then makes C the start state, so
    /// enabling the FSM enters C directly. Music is restored in both branches, but only when the
    /// entity has a quest state.
    /// </summary>
    public void LoadQuestController() {
        Debug.LogFormat("LoadQuestController {0}", questID.name);

        // load custom states on this FSM 
        var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        if (questEntity.hasQuestState) {
            bool noState = string.IsNullOrEmpty(questEntity.questState.current);
            if (noState) {
                // if there is no current state, then it is at start
                questEntity.questState.current = fsm.Fsm.StartState;
                questEntity.questState.history.Clear();
            }
            else {
                // otherwise load the entire history
                var history = questEntity.questState.history;
                for (int i=0; i<history.Count; i++) {
                    FsmState state = fsm.Fsm.GetState(history[i]);
                    LoadState(state);
                }
                // then set the state to current
                fsm.Fsm.StartState = questEntity.questState.current;
            }

            // Runs after the replay so that the background music comes from the restored history.
            LoadQuestMusic();
        }
    }

    /// <summary>
    /// Walks the history oldest to newest, so the last FXPlayBGM action found wins. For history [A
    /// with X, B with none, C with Y], Y is played. The current state itself is not scanned.
    /// Nothing is played when no history state has such an action.
    /// </summary>
    public void LoadQuestMusic() {
        Debug.LogFormat("LoadQuestMusic {0}", questID.name);

        // Load states
        var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        SoundData lastPlayedBGM = null;
        if (questEntity.hasQuestState) {

            var history = questEntity.questState.history;
            for (int i = 0; i < history.Count; i++) {
                FsmState state = fsm.Fsm.GetState(history[i]);
                LoadStateMusic(state, ref lastPlayedBGM);
            }

            if (lastPlayedBGM != null) {
                Contexts.sharedInstance.audio.CreateBGM(lastPlayedBGM, 10);
            }
        }
    }

    /// <summary>
    /// The handler is attached before the FSM is enabled, so the first state entered is already
    /// recorded. Raising the started flag fires the controller-started events that QuestGiver
    /// listens to.
    /// </summary>
    public void StartQuestController() {
        fsm.Fsm.StateChanged += QuestStateChanged;

        this.questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        this.questEntity.isQuestControllerStarted = true;

        // Sub-quests replay their saved state here, so a caller that only starts them still
        // restores their progress.
        if (this.questEntity.isSubQuest) {
            LoadQuestController();
        }
        
        fsm.enabled = true;
    }

    /// <summary>
    /// The handler is detached first, so stopping and resetting the FSM do not overwrite the
    /// recorded current state that the End calls below still need. States are ended in reverse of
    /// the order they were entered: for history [A, B] and current C, the order is C, B, then A.
    /// </summary>
    public void EndQuestController() {
        fsm.Fsm.StateChanged -= QuestStateChanged;

        fsm.enabled = false;
        ResetQuestController();

        FsmState currentState = fsm.Fsm.GetState(questEntity.questState.current);
        EndState(currentState);

        Debug.LogFormat("EndQuestController history {0}", questEntity.questState.history.Count);
        var history = questEntity.questState.history;
        for (int i=history.Count-1; i>=0; i--) {
            FsmState state = fsm.Fsm.GetState(history[i]);
            EndState(state);
        } 

        // Clearing the flag fires the removed event, and dropping the entity makes OnDisable skip
        // its cancel and pause steps.
        this.questEntity.isQuestControllerStarted = false;
        this.questEntity = null;

        Debug.Log("EndQuestController ended");
    }

    /// <summary>
    /// Stops the FSM, clears its private previous-state field through reflection and restores the
    /// authored start state. QuestStateChanged reads the previous state to decide whether to push
    /// the current state onto the history.
    /// </summary>
    public void ResetQuestController() {
        Debug.Log("ResetQuestController");
        fsm.Fsm.RestartOnEnable = true;
        fsm.Fsm.Stop();
        fsm.Fsm.RestartOnEnable = false;

        Type fsmType = fsm.Fsm.GetType();
        FieldInfo field = fsmType.GetField("previousActiveState", BindingFlags.NonPublic | BindingFlags.Instance);
        field.SetValue(fsm.Fsm, null);

        fsm.Fsm.StartState = cachedStartState;
    }

    private void LoadState(FsmState state) {
        for (int i = 0; i < state.Actions.Length; i++) {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if (action != null) {
                action.Load();
            }
        }
    }

    private void LoadStateMusic(FsmState state, ref SoundData lastPlayedBGM) {
        for (int i = 0; i < state.Actions.Length; i++) {
            FXPlayBGM action = state.Actions[i] as FXPlayBGM;
            if (action != null) {
                lastPlayedBGM = action.bgm;
            }
        }
    }

    /// <summary>
    /// Only actions whose Entered flag is set are ended, so actions the state never reached are
    /// left alone.
    /// </summary>
    private void EndState(FsmState state) {
        // need to end in backward order to flip back data
        for (int i = state.Actions.Length-1; i >= 0; i--) {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if (action != null && action.Entered) {
                action.End();
            }
        }
    }

    /// <summary>
    /// Unlike End, Pause and Resume, Cancel is called on every CQFsmStateAction, whether or not it
    /// was entered.
    /// </summary>
    private void CancelState(FsmState state) {
        foreach (FsmStateAction action in state.Actions) {
            CQFsmStateAction cqAction = action as CQFsmStateAction;
            if (cqAction != null) {
                cqAction.Cancel();
            }
        }
    }

    private void PauseState(FsmState state) {
        // need to pause in backward order
        for (int i=state.Actions.Length-1; i>=0; i--) {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if (action != null && action.Entered) {
                action.Pause();
            }
        }
    }

    private void ResumeState(FsmState state) {
        for (int i=0; i<state.Actions.Length; i++) {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if (action != null && action.Entered) {
                action.Resume();
            }
        }
    }

    /// <summary>
    /// Pauses the current state first and then the history from newest to oldest;
    /// ResumeQuestController goes in exactly the opposite order.
    /// </summary>
    private void PauseQuestController() {
        // pause current state
        FsmState currentState = fsm.Fsm.GetState(questEntity.questState.current);
        PauseState(currentState);

        var history = questEntity.questState.history;
        for (int i=history.Count-1; i>=0; i--) {
            FsmState state = fsm.Fsm.GetState(history[i]);
            PauseState(state);
        }
    }

    private void ResumeQuestController() {
        var history = questEntity.questState.history;
        for (int i=0; i<history.Count; i++) {
            FsmState state = fsm.Fsm.GetState(history[i]);
            ResumeState(state);
        }

        // finally resume the current state
        FsmState currentState = fsm.Fsm.GetState(questEntity.questState.current);
        ResumeState(currentState);
    }

    #endregion

    #region Trigger

    private void OnEnable() {
        var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        foreach (var tracker in trackers) {
            tracker.Value.TurnOn(true);
        }

        // fsm.enabled is true only between StartQuestController and EndQuestController, so an
        // unstarted quest is never resumed.
        if (fsm.enabled) {
            ResumeQuestController();
        }
    }

    private void OnDisable() {
        // Skipped while the application is quitting.
        if (Bootstrap.IsQuitting) {
            return;
        }

        // turn off trackers
        foreach (var tracker in trackers) {
            tracker.Value.TurnOn(false);
        }

        // cancel the active state (might bring side-effect)
        if (questEntity != null && questEntity.isSubQuest && fsm.enabled) {
            CancelState(fsm.Fsm.ActiveState);
            foreach (string state in questEntity.questState.history) {
                CancelState(fsm.Fsm.GetState(state));
            }
        }

        // pause it if it is started
        if (questEntity != null && fsm.enabled) {
            PauseQuestController();
        }
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Turns each transition into a history entry. If current is A and the FSM enters B, A is
    /// appended and current becomes B. For the first state after a start, current is only replaced.
    /// </summary>
    private void QuestStateChanged(FsmState state) {
        if (fsm.Fsm.PreviousActiveState != null) {
            // if this is not start state (no prev. state), save it to history
            questEntity.questState.history.Add(questEntity.questState.current);
            questEntity.questState.current = fsm.Fsm.ActiveState.Name;
        }
        else {
            // just replace the current state
            questEntity.questState.current = fsm.Fsm.ActiveState.Name;
        }
    }

    /// <summary>
    /// Repeated calls for the same transform return the existing tracker, and their hideInView
    /// argument is then ignored.
    /// </summary>
    public TargetTrackerViewController TrackObjective(Transform transform, bool hideInView = false) {
        TargetTrackerViewController tracker;
        if (!trackers.TryGetValue(transform, out tracker)) {
            tracker = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<TargetTrackerViewController>();
            trackers.Add(transform, tracker);
            tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.Objective, transform, 100f, hideInView);
        }
        return tracker;
    }

    /// <summary>
    /// Does nothing for a transform that is not tracked.
    /// </summary>
    public void UntrackObjective(Transform transform) {
        TargetTrackerViewController tracker;
        if (trackers.TryGetValue(transform, out tracker)) {
            trackers.Remove(transform);

            tracker.Destroy();
        }
    }

    public void ManualUpdate() { }

    #endregion
}
