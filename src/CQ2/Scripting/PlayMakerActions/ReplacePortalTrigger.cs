/*
 * Deactivates a portal trigger and moves an Interactable onto the trigger's position, so the
 * interactable takes the portal's place. Both references are resolved through RawValue casts, and
 * the action finishes immediately.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest-Technical")]
    public class ReplacePortalTrigger : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(PortalTrigger))]
        public FsmObject portalTriggerObject;

        [RequiredField]
        [ObjectType (typeof(Interactable))]
        public FsmObject interactableObject;

        PortalTrigger portalTrigger => portalTriggerObject.RawValue as PortalTrigger;
        Interactable interactable => interactableObject.RawValue as Interactable;

        public override void OnEnter () {
            portalTrigger.Deactivate ();
            interactable.transform.position = portalTrigger.transform.position;
            Finish ();
        }
    }
}
