/*
 * Waits for the player to use any one of several PortalTriggers. On entry each trigger gets the
 * same interact listener and an objective tracker. The first interaction on any trigger, or OnEnd,
 * removes all listeners and trackers, and only the interaction finishes the action.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectivePortal : ObjectiveActionBase
	{
        [ArrayEditor(typeof(PortalTrigger))]
        public FsmArray portalTriggers;

        public override void OnEnter()
        {
            base.OnEnter();

            foreach(var i in portalTriggers.objectReferences)
            {
                var trigger = i as PortalTrigger;
                // Every trigger shares one handler, so the handler cannot tell which portal was
                // used.
                trigger.OnInteract.AddListener(OnInteract);
                TrackObjective(trigger.transform);
            }
        }

        public override void OnEnd()
        {
            // cleanup
            Cleanup();
        }

        void OnInteract()
        {
            // proceed to next quest line
            // clean up
            Cleanup();

            Finish();
        }

        void Cleanup()
        {
            foreach (var i in portalTriggers.objectReferences)
            {
                var trigger = i as PortalTrigger;
                trigger.OnInteract.RemoveListener(OnInteract);
                UntrackObjective(trigger.transform);
            }
        }
    }
}
