/*
 * Inspector tool for driving a PlayMaker FSM by hand. Awake subscribes to state changes and
 * disables the component, and Odin buttons then set a state, send the configured event, or start
 * and stop the FSM. Each state change is logged, with the previous state's name when there is one.
 */
using UnityEngine;
using System.Reflection;
using Sirenix.OdinInspector;

public class FSMTester : MonoBehaviour
{
    public PlayMakerFSM fsm;
    public string eventName = "FINISHED";

    void Awake()
    {
        fsm.Fsm.StateChanged += Fsm_StateChanged;
        // Disabled right after subscribing, so the FSM is driven through the buttons below.
        fsm.enabled = false;
    }

    private void Fsm_StateChanged(HutongGames.PlayMaker.FsmState obj)
    {
        Debug.LogFormat("QuestStateChange\nPreviousActiveState {0}\nActiveState {1}",
            fsm.Fsm.PreviousActiveState,
            fsm.Fsm.ActiveState);

        // PreviousActiveState is null on the first state change, and also after DoStop has cleared
        // it.
        if (fsm.Fsm.PreviousActiveState != null)
        {
            Debug.LogFormat("Quest State Changed {0} -> {1}",
                fsm.Fsm.PreviousActiveState.Name,
                fsm.Fsm.ActiveState.Name);
        }
        else
        {
            Debug.LogFormat("Quest State First State {0}",
                fsm.Fsm.ActiveState.Name);
        }
    }

    [Button()]
    void DoSetState(string stateName)
    {
        fsm.SetState(stateName);
    }
    
    [Button()]
    void DoSendEvent()
    {
        fsm.SendEvent(eventName);
    }

    [Button()]
    void DoStart()
    {
        Debug.Log(fsm.Fsm.ActiveState);

        fsm.Fsm.Start();
    }

    [Button()]
    void DoStop()
    {
        fsm.Fsm.Stop();

        // previousActiveState is private, so it is cleared through reflection. With it null, the
        // next state change is logged as a first state. If no field has this name, GetField
        // returns null and SetValue throws.
        var previousActiveStateFieldInfo = fsm.Fsm.GetType().GetField("previousActiveState", BindingFlags.NonPublic | BindingFlags.Instance);

        previousActiveStateFieldInfo.SetValue(fsm.Fsm, null);
    }
}
