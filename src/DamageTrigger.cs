/*
 * Deals repeated percentage-of-health damage to player-controlled units standing inside a trigger
 * circle. The enter and exit callbacks keep a list of those units, creating a game entity that
 * carries this component when the list becomes non-empty and destroying it when the list empties.
 * DoUpdate walks the list, hits each unit not flagged CannotBeSpiked, then sets that flag for
 * damageInterval seconds so each unit is hit at most once per interval.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class DamageTrigger : MonoBehaviour
{
	[SerializeField]
	private float percentageDamage;
	[SerializeField]
	private float damageInterval;
	private new CircleCollider2D collider;
	private GameEntity entity;
	private List<GameEntity> triggeringEntities = new List<GameEntity>();

	public DamageTrigger()
	{
	}

	private void Awake()
	{
		collider = GetComponent<CircleCollider2D>();
		collider.isTrigger = true;
		entity = null;
	}

	public void DoUpdate()
	{
		foreach (var triggeringEntity in triggeringEntities)
		{
			if (!Utils.HasUnitFlag(triggeringEntity.unitFlags.value, UnitFlags.CannotBeSpiked))
			{
				DoDamageToTarget(triggeringEntity);
				Contexts.sharedInstance.game.CreateTimedSetUnitFlagCommand(triggeringEntity, UnitFlags.CannotBeSpiked, damageInterval);
			}
		}
	}

	/// <summary>
	/// Empties the list and drops the linking entity without dealing any damage.
	/// </summary>
	public void DoReset()
	{
		triggeringEntities.Clear();

		if (entity != null)
		{
			entity.Destroy();
			entity = null;
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Assumes every collider reaching this trigger sits under a UnitViewController; units that
		// are not player-controlled are not added, but the entity check below still runs.
		var triggeringEntity = collision.gameObject.GetComponentInParent<UnitViewController>().entity;
		if (triggeringEntity.isPlayerControlled)
		{
			triggeringEntities.Add(triggeringEntity);
		}

		if (entity == null && triggeringEntities.Count > 0)
		{
			entity = Contexts.sharedInstance.game.CreateEntity();
			entity.AddDamageTrigger(this);
		}
	}
	private void OnTriggerExit2D(Collider2D collision)
	{
		var triggeringEntity = collision.gameObject.GetComponentInParent<UnitViewController>().entity;
		if (triggeringEntity.isPlayerControlled)
		{
			triggeringEntities.Remove(triggeringEntity);
		}

		if (entity != null && triggeringEntities.Count == 0)
		{
			entity.Destroy();
			entity = null;
		}
	}

	private void DoDamageToTarget(GameEntity target)
	{
		if (target.isAIPlayer)
        {
            return;
        }

        if (target.isKilled || Utils.HasUnitFlag(target.unitFlags.value, UnitFlags.CannotTakeDamage))
        {
            return;
        }

        // The base is the target's health stat, so with health 35 and percentageDamage 0.1,
        // CeilToInt(3.5) gives 4; the Max below keeps the result at least 1 even when the product
        // rounds to 0.
        int damage = target.stats.health.Value;

        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && target.isMonster)
        {
            // In two-player mode a monster's base is first multiplied by coopHealthModifier and
            // rounded up, before the percentage applies.
            damage = Mathf.CeilToInt(damage * Contexts.sharedInstance.config.gameConfig.value.coopHealthModifier);
        }

        // Calculate Damage
        int calculatedDamage = Mathf.Max(Mathf.CeilToInt(damage * percentageDamage), 1);
        
        Contexts.sharedInstance.combat.CreateDamage(target, calculatedDamage, DamageType.Neutral);
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.monsterHit);
    }
}
