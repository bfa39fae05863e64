/*
 * Switches off a quest beacon by deactivating it, clearing the listeners on its enter and exit
 * events and dropping its objective tracker. This runs both when the state is entered and when
 * OnLoad is called.
 */
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ObjectHideBeacon : ObjectiveActionBase
    {
        [RequiredField]
        [ObjectType(typeof(QuestBeacon))]
        public FsmObject beaconObject;

        QuestBeacon beacon { get { return beaconObject.RawValue as QuestBeacon; } }

        public override void OnEnter()
        {
            DeactivateBeacon();

            Finish();
        }

        /// <summary>
        /// OnLoad repeats the same teardown but does not call Finish.
        /// </summary>
        public override void OnLoad()
        {
            DeactivateBeacon();
        }

        void DeactivateBeacon()
        {
            beacon.Deactivate();
            beacon.OnBeaconEnter.RemoveAll(true, true);
            beacon.OnBeaconExit.RemoveAll(true, true);
            UntrackObjective(beacon.trackerTransform);
        }
        
    }
}
