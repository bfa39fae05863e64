/*
 * Drives a unit's attack animation state. On entry, a player-controlled unit with the melee weapon
 * charges toward a monster (player 0's selected one, else the nearest in charge range) or along
 * its attack command. A unit with the ranged weapon charges toward a selected or nearest target.
 * Other units read the time of the OnAttackAnimationHit event and create an attack tell when
 * melee, and OnStateUpdate applies their weapon swing once that time is reached. Entry blocks
 * movement and marks the unit attacking; exit restores both for enabled player or monster units.
 */
using Entitas.Unity;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Gardaro.Core;

public class UnitAttackAnimatorStateBehaviour : StateMachineBehaviour
{
    private CombatEntity combatEntity;
    
    /// <summary>
    /// Time of the hit event within the clip, set on entry for units that are not
    /// player-controlled.
    /// </summary>
    private float attackAnimationHitTime;
    
    private static readonly string OnAttackAnimationHit = "OnAttackAnimationHit";
    
    /// <summary>
    /// Reusable buffers for the ranged scan; at most 8 hitboxes are read, and further overlaps are
    /// dropped.
    /// </summary>
    Collider2D[] colliders = new Collider2D[8];
    List<GameEntity> monsters = new List<GameEntity>();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;
        
        if (entity.isPlayerControlled)
        {
            if (entity.weapon.value == Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalMeleeWeapon)
            {
                // search first
                int count;
                // Finds monster hitboxes within chargeRange of the unit's view; count bounds the
                // entries read below.
                var results = Physics2DUtility.OverlapCircle(entity.view.transform.position,
                    entity.chargeRange.value, Constants.LayerMask.MonsterHitbox,
                    out count);

                if (count > 0)
                {
                    CircleCollider2D target = null;
                    float targetMinDistance = float.PositiveInfinity;
                    for(int i = 0; i < count; i++)
                    {
                        var hitbox = results[i] as CircleCollider2D;
                        var hitboxEntity = hitbox.gameObject.GetEntityLink().entity as GameEntity;
                        var input = Contexts.sharedInstance.input;
                        // input order override!
                        if (entity.playerId.value == 0 && input.hasInputSelectedGameEntity &&  input.inputSelectedGameEntity.value == hitboxEntity)
                        {
                            // Player 0's selected monster, when it is inside the range, wins at
                            // once and ends the search.
                            target = hitbox;
                            break;
                        }
                        // Squared distance is enough for comparing; on equal distances the earlier
                        // hitbox stays chosen.
                        var distance = (hitbox.transform.position - entity.view.transform.position).sqrMagnitude;
                        if (distance < targetMinDistance)
                        {
                            targetMinDistance = distance;
                            target = hitbox;
                        }
                    }
                    
                    DoPlayerAttackCharge(entity, target);
                } 
                else if (entity.hasAttackCommand)
                {
                    // With no monster in range, the unit charges a fixed 0.4 along the commanded
                    // attack direction.
                    var direction = entity.attackCommand.direction;

                    entity.facing.value = direction;
                    entity.ReplaceCharge(direction, 0.4f,
                        Contexts.sharedInstance.config.gameConfig.value.meleeWeaponChargeDuration);
                }
            }
            else if(entity.weapon.value == Contexts.sharedInstance.config.gameConfig.value.weaponSettings.logicalRangedWeapon)
            {
                HandleRangedWeaponAttack(entity);
            }

            if (entity.isAIPlayer)
            {
                // Counts down the AI companion's remaining attacks without going below zero.
                entity.companionAIState.attacksLeft = Mathf.Max(entity.companionAIState.attacksLeft - 1, 0);
            }
        }
        else // not player controlled
        {
            // Reads the events of the first clip from GetNextAnimatorClipInfo; if several
            // OnAttackAnimationHit events exist the last one sets the hit time, and if none exist
            // the previous value stays.
            var animationEventList = animator.GetNextAnimatorClipInfo(layerIndex)[0].clip.events;

            for (int i = 0; i < animationEventList.Length; i++)
            {
                if (animationEventList[i].functionName == OnAttackAnimationHit)
                {
                    this.attackAnimationHitTime = animationEventList[i].time;
                }
            }
        
            // Starting at 0 arms the hit check in OnStateUpdate; the component is removed once the
            // hit fires, so the hit fires at most once per entry.
            entity.ReplaceAttackAnimationTime(0);

            if (!entity.unit.data.isRanged)
            {
                Contexts.sharedInstance.combat.CreateAttackTell(entity);
            }
        }

        entity.isMovable = false;
        entity.isAttacking = true;
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;

        if (entity.isPlayerControlled)
        {
            
        }
        else
        {
            // Elapsed clip seconds are divided by the hit time scaled for playback speed, so 1.0
            // marks the hit. Example: length 1.2, normalizedTime 0.25, hit time 0.6 and both
            // speeds 1 give 0.3 / 0.6 = 0.5, halfway to the hit.
            var attackAnimationTime = (stateInfo.normalizedTime * stateInfo.length) / (this.attackAnimationHitTime / stateInfo.speedMultiplier / animator.speed);

            if (entity.hasAttackAnimationTime)
            {
                entity.attackAnimationTime.value = attackAnimationTime;

                if (attackAnimationTime >= 1.0f)
                {
                    // hit
                    entity.weapon.value.OnWeaponSwing(entity, 0);

                    if (entity.unit.data.onAttackHitSFX != null)
                    {
                        Contexts.sharedInstance.audio.CreateSFX(entity.unit.data.onAttackHitSFX);
                    }

                    // Removing the component stops further swings until the state is entered
                    // again.
                    entity.RemoveAttackAnimationTime();
                }
            }
        }
    }
    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var unit = animator.GetComponentInParent<Unit>();
        var entity = unit.entity;

        // Disabled entities, and units that are neither player-controlled nor monsters, keep their
        // flags unchanged.
        var cond = entity.isEnabled && (entity.isPlayerControlled || entity.isMonster);
        if (!cond) return;
        
        if (entity.isPlayerControlled)
        {
            entity.isMovable = true;
            entity.isAttacking = false;
        }
        else
        {
            // Clears a hit that never fired, for example when the state is left early.
            if (entity.hasAttackAnimationTime)
            {
                entity.RemoveAttackAnimationTime();
            }
        }

        // Restores movement and clears attacking for both branches.
        entity.isMovable = true;
        entity.isAttacking = false; 
    }
    
    
    
    private void DoPlayerAttackCharge(GameEntity player, CircleCollider2D hitbox)
    {
        var offset = hitbox.transform.position - player.view.transform.position;
        var magnitude = offset.magnitude;
        var direction = offset / magnitude;

        player.facing.value = direction;

        var playerRadius = player.unitViewController.value.hitbox.radius;
        var monsterRadius = hitbox.GetComponentInParent<UnitViewController>().rbCollider.radius;

        // The charge stops where the two colliders would touch. Example: targets 3 apart, with a
        // player hitbox of 0.5 and a monster body of 0.4, give a charge of 2.1; overlapping bodies
        // give 0.
        var chargeDistance = Mathf.Max(0, magnitude - playerRadius - monsterRadius);
        player.ReplaceCharge(direction, chargeDistance, Contexts.sharedInstance.config.gameConfig.value.meleeWeaponChargeDuration);
    }

    private void HandleRangedWeaponAttack(GameEntity source)
    {
        // The current facing and the configured ranged charge distance are kept when no target is
        // found.
        var direction = (Vector3)source.facing.value;
        
        var distance = Contexts.sharedInstance.config.gameConfig.value.rangedWeaponChargeDistance;

        GameEntity target = null;
        
        if (Contexts.sharedInstance.input.hasInputSelectedGameEntity)
        {
            // A selected entity wins regardless of range and keeps the full configured distance.
            target = Contexts.sharedInstance.input.inputSelectedGameEntity.value;
            direction = (target.position.value - source.position.value).normalized;
        }
        else
        {
            ScanForTargetableMonsters(source.position.value, source.attackRange.value,
                Constants.LayerMask.MonsterHitbox);

            var monster = PickNearestMonster(source.position.value);
            if (monster != null)
            {
                target = monster;
                var offset = target.position.value - source.position.value;
                var magnitude = offset.magnitude;
                
                direction = offset / magnitude;
                
                var sourceRadius = source.unitViewController.value.hitbox.radius;
                var targetRadius = monster.unitViewController.value.hitbox.radius;
                
                // The distance is capped by the configured value and by the gap between hitboxes.
                // Example: a config of 2 and targets 1.5 apart with radii of 0.5 each give 0.5.
                distance = Mathf.Max(0, Mathf.Min(distance, magnitude - sourceRadius - targetRadius));
            }
        }
        
        source.facing.value = direction;
        source.ReplaceCharge(source.facing.value, distance,
            Contexts.sharedInstance.config.gameConfig.value.rangedWeaponChargeDuration);
    }

    private void ScanForTargetableMonsters(Vector3 position, float maxRange, int mask)
    {
        monsters.Clear();

        // Fills the shared colliders buffer; only the first count entries are current.
        var count = Physics2D.OverlapCircleNonAlloc(position, maxRange, colliders, mask);

        for (var i = 0; i < count; i++)
        {
            var entity = colliders[i].gameObject.GetEntityLink().entity as GameEntity;

            monsters.Add(entity);
        }
    }

    private GameEntity PickNearestMonster(Vector3 position)
    {
        GameEntity closestMonster = null;
        var closestDistance = float.PositiveInfinity;
        
        foreach (var m in monsters)
        {
            // Killed monsters are skipped; if none remain, the result is null.
            if (m.isKilled)
            {
                continue;
            }
            
            var offset = m.position.value - position;
            
            if (offset.sqrMagnitude < closestDistance)
            {
                closestDistance = offset.sqrMagnitude;
                closestMonster = m;
            }
        }

        return closestMonster;
    }
}
