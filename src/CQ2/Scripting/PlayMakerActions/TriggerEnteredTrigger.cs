/*
 * PlayMaker action that waits, while its state is active, for an entity to enter the assigned
 * GameTrigger; the first entry finishes the action and, when triggerEntered is set, sends that
 * event to the owning FSM.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory("CatQuest")]
    public class TriggerEnteredTrigger : FsmStateAction {

        public GameTrigger trigger;
        
        public FsmEvent triggerEntered;

        public override void Reset() {
            triggerEntered = null;
            trigger = null;
        }

        public override void OnEnter() {
            trigger.OnTriggerEnter.AddListener(TriggerEntered, false);
        }

        public override void OnExit() {
            // Unsubscribing on exit stops a later entry from sending events into a state that is
            // no longer active.
            trigger.OnTriggerEnter.RemoveListener(TriggerEntered);
        }

        private void TriggerEntered(GameEntity e) {
            Finish();
            if (triggerEntered != null) {
                Fsm.Event(triggerEntered);
            }
        }
    }
}
