/*
 * Diagnostic action that logs the owning state's name along with each callback it overrides:
 * Awake, Event, OnEnter, OnExit and Reset. Init and OnUpdate add nothing of their own. It never
 * calls Finish, so it does not finish the state itself.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {

    [ActionCategory ("CatQuest")]
    public class TestAction : FsmStateAction {

        public override void Awake () {
            LogMessage ("Awake");
        }
        public override void Init (FsmState state) {
            base.Init (state);
        }

        public override bool Event (FsmEvent fsmEvent) {
            LogMessage ("Event");
            return base.Event (fsmEvent);
        }

        public override void OnUpdate () {

        }

        public override void OnEnter () {
            LogMessage ("OnEnter");
        }

        public override void OnExit () {
            LogMessage ("OnExit");
        }

        public override void Reset () {
            LogMessage ("Reset");
        }

        /// <summary>
        /// Nothing is logged while the action has no State.
        /// </summary>
        void LogMessage (string message) {
            if (State != null) {
                Debug.LogFormat ("{0}: {1}", State.Name, message);
            }
        }
    }
}
