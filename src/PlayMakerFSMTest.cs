/*
 * Odin inspector buttons start and stop a PlayMaker FSM by hand. While the FSM is started, each
 * state change is logged with the previous and new state names; stopping it unsubscribes the
 * logger and disables the component.
 */
using HutongGames.PlayMaker;
using Sirenix.OdinInspector;
using UnityEngine;

public class PlayMakerFSMTest : MonoBehaviour
{
    public PlayMakerFSM fsm;

    [Button()]
    void StartFSM()
    {
        fsm.Fsm.Start();
        fsm.enabled = true;
        fsm.Fsm.StateChanged += Fsm_StateChanged;
    }

    [Button()]
    void EndFSM()
    {
        fsm.Fsm.RestartOnEnable = true;
        fsm.Fsm.Stop();
        fsm.Fsm.RestartOnEnable = false;
        fsm.enabled = false;
        fsm.Fsm.StateChanged -= Fsm_StateChanged;
    }

    private void Fsm_StateChanged(FsmState obj)
    {
        Debug.LogFormat( "Quest State Changed {0} -> {1}", fsm.Fsm.PreviousActiveState.Name, obj.Name );
    }
}
