/*
 * Shows every QuestObject in an array with a ticks-and-interval animation, and hides them all in
 * OnEnd. With nowait it finishes right after starting the shows. Otherwise it counts the
 * outstanding Show callbacks and finishes on the last one. With removePlayerControl it also
 * removes player control for that time. OnLoad shows each object without the animation arguments.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class ObjectShowObjects : CQFsmStateAction {
        [ArrayEditor (typeof(QuestObject), "QuestObject", 0, 1, 65536)]
        public FsmArray questObjects;
        public FsmBool removePlayerControl;
        [Tooltip ("Use odd numbers only.")]
        public int ticks = 1;
        public float interval = 0.5f;
        public bool nowait = true;
        /// <summary>
        /// Number of Show callbacks still expected. It is set to the array length on each entry.
        /// </summary>
        int pendingShows;

        public override void OnEnter () {
            pendingShows = questObjects.objectReferences.Length;
            foreach (QuestObject questObject in questObjects.objectReferences) {
                questObject.Show (ticks, interval, OnComplete);
            }
            if (nowait) {
                OnComplete ();
            } else if (removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand (PauseFlags.Half);
            }
        }

        void OnComplete () {
            // With nowait the count is ignored. Otherwise each callback decrements first, so with
            // three objects the first two callbacks return and the third, which brings the count
            // to 0, goes on to release control and finish.
            if (!nowait && --pendingShows > 0) {
                return;
            }
            if (!nowait && removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand ();
            }
            Finish ();
        }

        public override void OnLoad () {
            foreach (QuestObject questObject in questObjects.objectReferences) {
                questObject.Show ();
            }
        }

        public override void OnEnd () {
            foreach (QuestObject questObject in questObjects.objectReferences) {
                questObject.Hide ();
            }
        }
    }
}
