/*
 * Calls ScriptingUtils.TriggersOn on state entry and finishes at once. OnLoad calls it again
 * without finishing.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerTriggerOn : CQFsmStateAction
    {
        public override void OnEnter()
        {
            ScriptingUtils.TriggersOn();
            Finish();
        }

        public override void OnLoad()
        {
            ScriptingUtils.TriggersOn();
        }
    }
}
