/*
 * While the hit animation state plays, a moving unit's move speed is held at a quarter of its
 * stat, so a stat of 4 gives 1.
 */
using Entitas.Unity;
using UnityEngine;

public class UnitHitAnimatorStateBehaviour : StateMachineBehaviour {

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;

        if (entity.isMoving)
        {
            entity.moveSpeed.value = entity.stats.moveSpeed.Value * 0.25f;
        }
    }
}
