// Stand-in for HutongGames.PlayMaker's Fsm, FsmState and FsmStateAction (PlayMaker, runtime for
// state machines made in its editor). The machines' states, actions and transitions are
// editor-made assets, which are absent: a machine holds no states, so GetState finds none and
// starting it enters none. Entering a state marks its actions Entered and calls OnEnter;
// leaving calls OnExit.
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
            foreach (FsmStateAction action in activeState.Actions)
            {
                if (!action.Finished) action.OnUpdate();
            }
        }

        /// <summary>Passes the event to the active state's actions; transitions come from the absent asset.</summary>
        public void Event(FsmEvent fsmEvent)
        {
            if (activeState == null || fsmEvent == null) return;
            foreach (FsmStateAction action in activeState.Actions)
            {
                action.Event(fsmEvent);
            }
        }

        internal void SetState(string stateName)
        {
            FsmState state = GetState(stateName);
            if (state == null) return;
            if (activeState != null) ExitState(activeState);
            previousActiveState = activeState;
            activeState = state;
            foreach (FsmStateAction action in state.Actions)
            {
                action.Init(state);
                action.Finished = false;
                action.Entered = true;
                action.OnEnter();
            }
            StateChanged?.Invoke(state);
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
