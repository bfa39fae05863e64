/*
 * Activates a QuestBeacon and tracks it as an objective while no entity is inside it. The beacon's
 * enter and exit events recompute tracking, and one call with null sets it for the beacon's state
 * at activation. OnEnter finishes immediately but leaves the listeners attached. OnLoad redoes
 * activation, and OnEnd deactivates the beacon and untracks it.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class ObjectShowBeacon : ObjectiveActionBase {
        [RequiredField]
        [ObjectType (typeof(QuestBeacon))]
        public FsmObject beaconObject;

        QuestBeacon beacon => beaconObject.RawValue as QuestBeacon;

        public override void OnEnter () {
            ActivateBeacon ();
            Finish ();
        }

        public override void OnLoad () {
            ActivateBeacon ();
        }

        public override void OnEnd () {
            DeactivateBeacon ();
        }

        void ActivateBeacon () {
            beacon.OnBeaconEnter.AddListener (BeaconStateUpdated);
            beacon.OnBeaconExit.AddListener (BeaconStateUpdated);
            beacon.Activate ();
            BeaconStateUpdated (null);
        }

        /// <summary>
        /// Removes the listeners and the tracker, so no objective marker is left once the beacon is
        /// deactivated.
        /// </summary>
        void DeactivateBeacon () {
            beacon.Deactivate ();
            beacon.OnBeaconEnter.RemoveListener (BeaconStateUpdated);
            beacon.OnBeaconExit.RemoveListener (BeaconStateUpdated);
            UntrackObjective (beacon.trackerTransform);
        }

        /// <summary>
        /// Untracks while at least one entity is inside the beacon and tracks otherwise. The entity
        /// argument is not read, which is why ActivateBeacon can pass null.
        /// </summary>
        void BeaconStateUpdated (GameEntity entity) {
            if (beacon.triggeringEntities.Count > 0) {
                UntrackObjective (beacon.trackerTransform);
            } else {
                TrackObjective (beacon.trackerTransform, false);
            }
        }
    }
}
