/*
 * Calls ScriptingUtils.TriggersOff on state entry and finishes at once. OnLoad calls it again
 * without finishing.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerTriggerOff : CQFsmStateAction
    {
        public override void OnEnter()
        {
            ScriptingUtils.TriggersOff();
            Finish();
        }

        public override void OnLoad()
        {
            ScriptingUtils.TriggersOff();
        }
    }
}
