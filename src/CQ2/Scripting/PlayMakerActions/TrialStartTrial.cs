/*
 * Calls StartTrial on a TrialController on the FSM's own GameObject when one is attached, and
 * finishes either way.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class TrialStartTrial : FsmStateAction {
        public override void OnEnter () {
            var controller = Fsm.GameObject.GetComponent<TrialController> ();
            if (controller != null) {
                controller.StartTrial ();
            }
            Finish ();
        }
    }
}
