/*
 * Handles a unit's death animation state. On entry it flattens the facing to horizontal, stops
 * movement and sets the die-started flag along with flags that block moving, attacking, rolling,
 * being hit, swapping, teleporting and being targeted. Once the clip has played through, it sets
 * the die-ended flag, except for giant units.
 */
using Entitas.Unity;
using UnityEngine;

public class UnitDieAnimatorStateBehaviour : StateMachineBehaviour
{
    const UnitFlags animStateFlags = UnitFlags.CannotMove
                                     | UnitFlags.CannotAttack
                                     | UnitFlags.CannotRoll
                                     | UnitFlags.CannotGetHit
                                     | UnitFlags.CannotSwap
                                     | UnitFlags.CannotTeleport
                                     | UnitFlags.CannotBeTargeted;
    
    /// <summary>
    /// Makes sure the end flag is set only once per entry; OnStateEnter resets it.
    /// </summary>
    bool animEnded = false;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;

        {
            // Zeroing y keeps only the horizontal part, so a purely vertical facing becomes the
            // zero vector after normalizing.
            var facing = entity.facing.value;
            facing.y = 0;
            entity.facing.value = facing.normalized;
        }
        
        entity.isMovable = false;
        entity.isMoving = false;
        
        entity.ReplaceUnitFlags(Utils.SetUnitFlag(entity.unitFlags.value,
            UnitFlags.DieAnimStarted | animStateFlags));
        
        animEnded = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!animEnded &&
            stateInfo.normalizedTime >= 1f)
        {
            animEnded = true;

            var unit = animator.GetComponentInParent<Unit>();
            var entity = unit.entity;

            if (!entity.unit.data.isGiant)
            {
                entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.DieAnimEnded);
            }
        }
    }
}
