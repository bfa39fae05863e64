/*
 * Hides a list of QuestObjects, optionally taking control away from the player while they hide.
 * OnEnter starts a timed hide on each object with OnHidden as its callback and counts the
 * outstanding ones in pending. The last callback runs OnComplete, which restores input and
 * unpauses before finishing. With nowait set, the action completes at once instead of waiting.
 * OnLoad hides every object directly, without timing or callbacks.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ObjectHideObjects : CQFsmStateAction
	{
        [ArrayEditor(typeof(QuestObject), "QuestObject")]
        public FsmArray questObjects;
        public FsmBool removePlayerControl;
        [Tooltip("Use odd numbers only.")]
        public int ticks = 1;
        public float interval = 0.5f;
        public bool nowait = true;

        /// <summary>
        /// Number of objects whose hide callback has not arrived yet. It is set from the array
        /// length on entry, so an empty array leaves no callback to reach OnComplete unless nowait
        /// is set.
        /// </summary>
        int pending;

        public override void OnEnter()
        {
            pending = questObjects.objectReferences.Length;
            foreach(var i in questObjects.objectReferences)
            {
                var questObject = i as QuestObject;
                // Each object calls OnHidden when it finishes; OnComplete runs once the last one
                // has finished.
                questObject.Hide(ticks, interval, OnHidden);
            }

            if (nowait)
            {
                OnComplete();
            }
            else if (removePlayerControl.Value)
            {
                // The input state is pushed and the game paused only when waiting. OnComplete pops
                // and unpauses under the same condition, so the two steps stay paired.
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            }
        }

        void OnHidden()
        {
            if (--pending == 0)
            {
                OnComplete();
            }
        }

        void OnComplete()
        {
            if (!nowait && removePlayerControl.Value)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            }

            Finish();
        }

        public override void OnLoad()
        {
            foreach (var i in questObjects.objectReferences)
            {
                var questObject = i as QuestObject;
                questObject.Hide();
            }
        }
    }
}
