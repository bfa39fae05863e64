/*
 * Keeps a unit inert while its wake-up animation state plays and restores it when the state exits.
 */
using UnityEngine;
public class UnitWakeAnimatorStateBehaviour : StateMachineBehaviour
{
	/// <summary>
	/// A broader lock than the swap state uses, because teleporting and being targeted are also
	/// blocked during wake-up.
	/// </summary>
	private UnitFlags animStateFlags = UnitFlags.CannotMove | UnitFlags.CannotAttack | UnitFlags.CannotRoll | UnitFlags.CannotGetHit | UnitFlags.CannotSwap | UnitFlags.CannotTeleport | UnitFlags.CannotBeTargeted;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		var entity = animator.GetComponentInParent<Unit>().entity;
		// Unlike the swap state, pending commands and movement state are left alone, and only
		// movability and the flags change.
		entity.isMovable = false;

		entity.ReplaceUnitFlags(Utils.SetUnitFlag(entity.unitFlags.value, animStateFlags));
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		var entity = animator.GetComponentInParent<Unit>().entity;
		// UnsetUnitFlag clears these bits on exit whatever set them, including bits set before the
		// state began.
		entity.isMovable = true;
		entity.ReplaceUnitFlags(Utils.UnsetUnitFlag(entity.unitFlags.value, animStateFlags));
		
		//Unit can be targeted since wake up animation is finished. 
		if (Utils.HasUnitFlag(entity.unitFlags.value, UnitFlags.CannotBeTargeted))
		{
			entity.unitFlags.value = Utils.UnsetUnitFlag(entity.unitFlags.value, UnitFlags.CannotBeTargeted);
		}
	}
}
