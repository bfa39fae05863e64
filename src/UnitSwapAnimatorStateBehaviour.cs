/*
 * An animator state behaviour that locks a unit out of acting while the swap state plays and
 * releases it on exit.
 */
using UnityEngine;
public class UnitSwapAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// These bits are set on entry and cleared on exit. Clearing on exit also drops any of these
    /// bits that other code had set before the state began.
    /// </summary>
    private UnitFlags animStateFlags = UnitFlags.CannotMove | UnitFlags.CannotAttack | UnitFlags.CannotRoll | UnitFlags.CannotGetHit | UnitFlags.CannotSwap;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The Unit is looked up on the animator's object or one of its ancestors.
        var entity = animator.GetComponentInParent<Unit>().entity;
        entity.isMovable = false;
        entity.isMoving = false;

        // Pending roll, attack and charge are removed so none of them fires once the lock lifts.
        if (entity.hasRollCommand)
        {
            entity.RemoveRollCommand();
        }

        if (entity.hasAttackCommand)
        {
            entity.RemoveAttackCommand();
        }

        if (entity.hasCharge)
        {
            entity.RemoveCharge();
        }

        entity.ReplaceUnitFlags(Utils.SetUnitFlag(entity.unitFlags.value, animStateFlags));
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = animator.GetComponentInParent<Unit>().entity;
        entity.isMovable = true;
        entity.isMoving = false;

        entity.ReplaceUnitFlags(Utils.UnsetUnitFlag(entity.unitFlags.value, animStateFlags));

        // Speed is zeroed so the unit starts from rest after the swap.
        entity.moveSpeed.value = 0;
    }
}
