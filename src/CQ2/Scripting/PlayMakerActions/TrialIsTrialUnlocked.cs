/*
 * Condition that counts a trial as unlocked when game state reports the player holds the
 * configured key, sending yesEvent if so and noEvent otherwise.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class TrialIsTrialUnlocked : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(KeyID))]
        public FsmObject keyID;

        public FsmEvent yesEvent;
        public FsmEvent noEvent;

        public override void OnEnter () {
            var key = keyID.RawValue as KeyID;
            var ret = Contexts.sharedInstance.gameState.PlayerHasKey (key);
            if (ret) {
                Fsm.Event (yesEvent);
            } else {
                Fsm.Event (noEvent);
            }
        }
    }
}
