/*
 * Runs a unit's roll animation state. On entry it blocks movement, marks the unit rolling, starts
 * a charge along the roll command (or else along its facing for the stat roll distance) and makes
 * the unit unhittable. Exit undoes those flags. Player units with the roll-attack royal art also
 * cast that spell as the roll starts.
 */
using CatQuest;
using Entitas.Unity;
using UnityEngine;

public class UnitRollAnimatorStateBehaviour : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;

        var gameConfig = Contexts.sharedInstance.config.gameConfig.value;
        
        entity.isMovable = false;
        entity.isRolling = true;
        
        if (entity.hasRollCommand)
        {
            entity.facing.value = entity.rollCommand.direction;
            entity.ReplaceCharge(entity.rollCommand.direction, entity.rollCommand.distance, gameConfig.rollDuration);
            // The command is consumed, so a later roll without one falls back to the facing.
            entity.RemoveRollCommand();
        }
        else
        {
            entity.ReplaceCharge(entity.facing.value, entity.stats.rollDistance.Value, gameConfig.rollDuration);
        }
        
        entity.unitFlags.value = Utils.SetUnitFlag(entity.unitFlags.value, UnitFlags.CannotGetHit);

        if (entity.isPlayerControlled && Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RollAttack))
        {
            var combatContext = Contexts.sharedInstance.combat;
            combatContext.CreateSpellCommand(entity, gameConfig.royalArtsSettings.rollAttack, 1, 0f);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;

        entity.isMovable = true;
        entity.isRolling = false;

        // CannotGetHit is cleared here even if it was already set before the roll began.
        entity.unitFlags.value = Utils.UnsetUnitFlag(entity.unitFlags.value, UnitFlags.CannotGetHit);
    }
}
