/*
 * Plays the config's light camera shake once for each combat entity that gains Target together
 * with AttackHit or SpellHit.
 */
using System.Collections.Generic;
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

public sealed class CameraShakeSystem : ReactiveSystem<CombatEntity> {

	ConfigContext configContext;

	public CameraShakeSystem(Contexts contexts) : base(contexts.combat) {
		configContext = contexts.config;
	
	}

	protected override ICollector<CombatEntity> GetTrigger (IContext<CombatEntity> context) {
		return context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Target).AnyOf(
			CombatMatcher.AttackHit, CombatMatcher.SpellHit));
	}

	protected override bool Filter (CombatEntity entity) {
		return true;
	}

	protected override void Execute (List<CombatEntity> entities) {
		foreach (var entity in entities) {
				// The preset is read per entity, so a changed config applies on the next hit.
				var preset = configContext.gameConfig.value.lightCameraShake;
				ProCamera2DShake.Instance.Shake(preset);
		}
	}
}
