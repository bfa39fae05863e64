/*
 * Forwards scene-transition phases to the PlayMaker FSM on the same GameObject. While enabled, it
 * listens on the shared scene-transition entity for the start and end of both exit and enter. Each
 * callback unsubscribes itself and moves the FSM to the state with the matching name, so each
 * phase drives the FSM at most once per enable. Disabling removes any listeners still registered.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[RequireComponent(typeof(PlayMakerFSM))]
public class ScriptController : MonoBehaviour, ITransitionEnterStartedListener, ITransitionEnterEndedListener, ITransitionExitStartedListener, ITransitionExitEndedListener {

    [ReadOnly]
    public PlayMakerFSM fsm;

    /// <summary>
    /// Cached in Awake so that fsm is already set before OnEnable registers the listeners that use
    /// it.
    /// </summary>
    void Awake() {
        fsm = GetComponent<PlayMakerFSM>();
    }

    void OnEnable() {
        Debug.LogFormat("ScriptController enabled!");
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
    }

    void OnDisable() {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterStartedListener(this, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitStartedListener(this, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this, true);
    }

    public void OnTransitionEnterStarted(FrameworkEntity entity) {
        // Because the listener is removed here, a second transition during the same enable does
        // not move the FSM again; re-enabling the component registers all four listeners again.
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterStartedListener(this, true);
        // SetState jumps by name, so the FSM must contain a state with exactly this name.
        fsm.SetState("OnSceneEnterStarted");
    }

    public void OnTransitionEnterEnded(FrameworkEntity entity) {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this, true);
        fsm.SetState("OnSceneEnterEnded");
    }

    public void OnTransitionExitStarted(FrameworkEntity entity) {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitStartedListener(this, true);
        fsm.SetState("OnSceneExitStarted");
    }

    public void OnTransitionExitEnded(FrameworkEntity entity) {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this, true);
        fsm.SetState("OnSceneExitEnded");
    }
}
