/*
 * Waits a set time, summed from frame deltas, then sends finishEvent if set and finishes. With
 * removePlayerControl it pushes an empty input state and a half pause on entry, and pops them on
 * completion or on cancel. A time of zero or less sends the event and finishes inside OnEnter
 * without touching input or pause.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class TimeWaitForSeconds : CQFsmStateAction {
        [RequiredField]
        public FsmFloat time;

        public FsmEvent finishEvent;

        public FsmBool removePlayerControl;

        /// <summary>
        /// Seconds elapsed since entry, summed from Time.deltaTime and reset to 0 on each timed
        /// entry.
        /// </summary>
        float timer;
        /// <summary>
        /// Set by OnCancel so that later updates neither complete nor pop control a second time.
        /// </summary>
        bool canceled;

        public override void Reset () {
            time = 1f;
            finishEvent = null;
            removePlayerControl = false;
        }

        public override void OnEnter () {
            // This path returns before the push, so no pop is owed for it. For example, a time of
            // 0 ends the state on entry.
            if (time.Value <= 0f) {
                Fsm.Event (finishEvent);
                Finish ();
                return;
            }
            timer = 0f;
            canceled = false;
            if (removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand (PauseFlags.Half);
            }
        }

        public override void OnUpdate () {
            if (canceled) {
                return;
            }
            timer += Time.deltaTime;
            // Compared with >=, so a time of 1 with 0.016-second frames completes on the 63rd
            // update, at 1.008 seconds.
            if (timer >= time.Value) {
                Complete ();
            }
        }

        /// <summary>
        /// The pop comes before the finish event, so a next state that pushes its own input state
        /// on entry keeps it.
        /// </summary>
        void Complete () {
            if (removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand ();
            }
            if (finishEvent != null) {
                Fsm.Event (finishEvent);
            }
            Finish ();
        }

        /// <summary>
        /// Pops only when removePlayerControl is set, matching the push in OnEnter.
        /// </summary>
        public override void OnCancel () {
            canceled = true;
            if (removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand ();
            }
        }
    }
}
