// Stand-in for PlayMakerFSM (PlayMaker, runtime for state machines made in its editor): the
// component that runs one state machine on a game object: its Start starts the machine, so one
// disabled in Awake stays off until enabled; enabling it later starts it again (from the start
// state when RestartOnEnable is set), and each frame updates it unless the machine is updated by
// hand (ManualUpdate).
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    readonly Fsm fsm = new Fsm();
    bool started;

    public Fsm Fsm
    {
        get
        {
            if (fsm.GameObject == null) fsm.GameObject = gameObject;
            return fsm;
        }
    }

    public FsmVariables FsmVariables { get { return Fsm.Variables; } }

    public void SetState(string stateName)
    {
        Fsm.SetState(stateName);
    }

    void Start()
    {
        started = true;
        Fsm.Start();
    }

    void OnEnable()
    {
        if (!started) return;
        if (Fsm.RestartOnEnable) Fsm.Stop();
        Fsm.Start();
    }

    void Update()
    {
        if (!Fsm.ManualUpdate) Fsm.Update();
    }

    /// <summary>Sends the named event to the machine.</summary>
    public void SendEvent(string eventName)
    {
        Fsm.Event(FsmEvent.GetFsmEvent(eventName));
    }
}
