/*
 * Resolves each pending damage request (a combat entity holding a target and a damage amount)
 * against its target in one pass, then marks the request for cleanup. In two-player mode, damage
 * to monsters is scaled down by the co-op modifier. Health is clamped between zero and the
 * target's maximum. Reaching zero either kills the target or, when players cannot die, refills a
 * player-controlled target to full. If the request names a source, monsters get knocked back away
 * from it, and hits dealt by player-controlled units on monsters apply hit stop to both sides.
 */
using Entitas;
using UnityEngine;

public sealed class ApplyDamageSystem : IExecuteSystem
{
	private ConfigContext configContext;
	private CombatContext combatContext;
	private GameStateContext stateContext;
	private IGroup<CombatEntity> entities;

	public ApplyDamageSystem(Contexts contexts)
	{
		configContext = contexts.config;
		combatContext = contexts.combat;
		stateContext = contexts.gameState;
		entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Target, CombatMatcher.Damage));
	}

	public void Execute()
	{
		foreach (var entity in entities) {
			var target = entity.target.value;
			// A request against a target that is already dead is dropped without changing health
			// and without any knockback or hit stop.
			if (target.isKilled) {
				entity.markedForCleanup = true;
				continue;
			}

			int health = target.health.value;
			int value = entity.damage.value;

			if (stateContext.gameMode.value == GameMode.TwoPlayer && entity.target.value.isMonster) {
				// In co-op, monster damage is divided by the modifier and rounded down. For
				// example, 10 damage with a modifier of 2 becomes 5.
				value = Mathf.FloorToInt(value / configContext.gameConfig.value.coopHealthModifier);
			}
			// The clamp keeps health inside the range 0 to maximum. For example, 8 health taking
			// 12 damage ends at 0. A negative amount can raise health, but never past the maximum.
			health = Mathf.Clamp(health - value, 0, target.stats.health.Value);
			target.ReplaceHealth(health);

			// This tests the unscaled request amount, so a hit still flags the target even if
			// co-op scaling floored the damage to zero.
			if (entity.damage.value > 0) {
				target.isHit = true;
			}

			if (health == 0) {
				if (Contexts.sharedInstance.config.gameConfig.value.playersCannotDie && target.isPlayerControlled) {
					target.ReplaceHealth(target.stats.health.Value);
				} else {
					target.isKilled = true;
				}
			}

			if (entity.hasSource) {
				var source = entity.source.value;

				if (target.isMonster && !target.hasKnockback) {
					var knockbackVec = target.view.transform.position - source.view.transform.position;
					// The push points from source to target. Its strength is 0.4, halved to 0.2
					// when the source has a player id and is an AI player. A monster that already
					// has knockback is not pushed again.
					target.AddKnockback(knockbackVec.normalized, 0.4f * (source.hasPlayerId && source.isAIPlayer ? 0.5f : 1.0f), 0.1f, 0);
				}

				if (source.isPlayerControlled && target.isMonster) {
					// Critical hits use the critical frame count from the game config and other
					// hits use the normal one. The attacker and the monster get the same value, so
					// both pause together.
					source.ReplaceHitStop(entity.isCriticalHit ? configContext.gameConfig.value.criticalHitStopFrames : configContext.gameConfig.value.normalHitStopFrames);
					target.ReplaceHitStop(entity.isCriticalHit ? configContext.gameConfig.value.criticalHitStopFrames : configContext.gameConfig.value.normalHitStopFrames);
				}
			}

			entity.markedForCleanup = true;
		}
	}
}
