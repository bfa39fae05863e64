// Stand-in for HutongGames.PlayMaker's Fsm, FsmState and FsmStateAction (PlayMaker, runtime for
// state machines made in its editor). The machines' states, actions and transitions are
// editor-made assets, which are absent: a machine holds no states, so GetState finds none and
// starting it enters none. Entering a state marks its actions Entered and calls OnEnter;
// leaving calls OnExit. An event takes the active state's transition for it; once all of a
// state's actions have finished, the state gets FINISHED.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        readonly List<FsmState> states = new List<FsmState>();
        FsmState activeState;
        // QuestController and FSMTester clear this field by name through reflection.
        FsmState previousActiveState;
        bool finishedSent;

        public GameObject GameObject { get; internal set; }
        public FsmVariables Variables { get; } = new FsmVariables();
        public string StartState { get; set; }
        public bool RestartOnEnable;
        public bool ManualUpdate { get; set; }

        public FsmState ActiveState { get { return activeState; } }
        public FsmState PreviousActiveState { get { return previousActiveState; } }

        public event Action<FsmState> StateChanged;

        public FsmState GetState(string stateName)
        {
            return states.Find(s => s.Name == stateName);
        }

        /// <summary>Enters the start state, unless a state is already active.</summary>
        public void Start()
        {
            if (activeState == null) SetState(StartState);
        }

        /// <summary>Leaves the active state; the machine then has none.</summary>
        public void Stop()
        {
            if (activeState == null) return;
            ExitState(activeState);
            previousActiveState = activeState;
            activeState = null;
        }

        /// <summary>Runs OnUpdate of the active state's actions that have not finished.</summary>
        public void Update()
        {
            if (activeState == null) return;
            FsmState state = activeState;
            foreach (FsmStateAction action in state.Actions)
            {
                if (!action.Finished) action.OnUpdate();
                if (activeState != state) return;
            }
            SendFinished(state);
        }

        /// <summary>Passes the event to the active state's actions, then takes the state's transition for it.</summary>
        public void Event(FsmEvent fsmEvent)
        {
            if (activeState == null || fsmEvent == null) return;
            FsmState state = activeState;
            foreach (FsmStateAction action in state.Actions)
            {
                action.Event(fsmEvent);
            }
            FsmTransition transition = Array.Find(state.Transitions, t => t.FsmEvent == fsmEvent);
            if (transition != null && activeState == state) SetState(transition.ToState);
        }

        /// <summary>FINISHED, once, when every action of the state is done.</summary>
        void SendFinished(FsmState state)
        {
            if (finishedSent || Array.Exists(state.Actions, a => !a.Finished)) return;
            finishedSent = true;
            Event(FsmEvent.Finished);
        }

        internal void SetState(string stateName)
        {
            FsmState state = GetState(stateName);
            if (state == null) return;
            if (activeState != null) ExitState(activeState);
            previousActiveState = activeState;
            activeState = state;
            finishedSent = false;
            StateChanged?.Invoke(state);
            foreach (FsmStateAction action in state.Actions)
            {
                action.Init(state);
                action.Finished = false;
                action.Entered = true;
                action.OnEnter();
                if (activeState != state) return;
            }
            SendFinished(state);
        }

        static void ExitState(FsmState state)
        {
            foreach (FsmStateAction action in state.Actions)
            {
                action.OnExit();
            }
        }
    }

    public class FsmState
    {
        public FsmState(Fsm fsm, string name, FsmStateAction[] actions)
        {
            Fsm = fsm;
            Name = name;
            Actions = actions;
        }

        public Fsm Fsm { get; }
        public string Name { get; }
        public FsmStateAction[] Actions { get; }
        public FsmTransition[] Transitions { get; set; } = new FsmTransition[0];
    }

    /// <summary>A state's way out: on the event, the machine goes to the named state.</summary>
    public class FsmTransition
    {
        public FsmEvent FsmEvent { get; set; }
        public string ToState { get; set; }
    }

    /// <summary>The base of the actions a state runs.</summary>
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }
        public FsmState State { get; set; }

        /// <summary>Set when the action's state is entered.</summary>
        public bool Entered { get; set; }

        internal bool Finished { get; set; }

        public virtual void Init(FsmState state)
        {
            State = state;
            Fsm = state.Fsm;
        }

        /// <summary>Puts the action's fields back to their defaults (in the editor).</summary>
        public virtual void Reset()
        {
        }

        public virtual void Awake()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        /// <summary>Whether the action took the event.</summary>
        public virtual bool Event(FsmEvent fsmEvent)
        {
            return false;
        }

        /// <summary>Marks the action done, so the state stops updating it.</summary>
        public void Finish()
        {
            Finished = true;
        }
    }
}
