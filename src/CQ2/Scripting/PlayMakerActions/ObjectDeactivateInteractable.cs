/*
 * Deactivates the Interactable held in interactableObject as soon as the state is entered, then
 * finishes the action in the same call.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class ObjectDeactivateInteractable : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(Interactable))]
        public FsmObject interactableObject;

        Interactable interactable { get { return interactableObject.RawValue as Interactable; } }

        public override void OnEnter()
        {
            interactable.Deactivate();

            Finish();
        }

    }
}
