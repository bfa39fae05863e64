/*
 * Applies each pending heal request (a combat entity with a target and a heal amount) to its
 * target in one pass. For every request it raises health up to the target's maximum, then shows
 * feedback: a pooled floating "+N" text at the target, a heal VFX, a heal sound and a short colour
 * flash on the unit model. The request entity is then flagged destroyed. The floating text
 * destroys itself when its animation finishes.
 */
using Entitas;
using UnityEngine;
using CatQuest.Data;

public class ApplyHealSystem : IExecuteSystem
{
	private ConfigContext configContext;
	private CombatContext combatContext;
	private GameContext gameContext;
	private AudioContext audioContext;
	private IGroup<CombatEntity> entities;
	/// <summary>
	/// This is a custom numeric format with positive, negative and zero sections. A heal of 5 shows
	/// as "+5", -3 shows as "-3", and 0 shows as "0".
	/// </summary>
	static readonly string format = "+#;-#;0";

	public ApplyHealSystem(Contexts contexts)
	{
		configContext = contexts.config;
		combatContext = contexts.combat;
		gameContext = contexts.game;
		audioContext = contexts.audio;
		entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Target, CombatMatcher.Heal));
	}

	public void Execute()
	{
		foreach (var entity in entities) {
			int value = entity.heal.value;
			var target = entity.target.value;
			int health = target.health.value;
			// Health is capped at the stats maximum. For example, 18 health healed by 5 with a
			// maximum of 20 ends at 20. The floating text still shows the full "+5".
			health = Mathf.Min(health + value, target.stats.health.Value);
			target.ReplaceHealth(health);
			CreateHealText(target.position.value, value.ToString(format));
			gameContext.CreateVFX(configContext.gameConfig.value.healVFXData, target.position.value);
			audioContext.CreateSFX(configContext.gameConfig.value.catnapHeal);
			target.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.normalHealFlash.color, 0.15F);
			entity.isDestroyed = true;
		}
	}

	void CreateHealText(Vector3 position, string text)
	{
		IGameObjectPoolService poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
		CombatTextBehaviour combatTextInstance = poolService.GetInstance<CombatTextBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.combatText);
		// If the pool hands back no instance, the text is skipped and the heal itself still
		// applies.
		if (combatTextInstance != null) {
			combatTextInstance.transform.position = position;
			combatTextInstance.textMesh.text = text;
			combatTextInstance.Play(Contexts.sharedInstance.config.gameConfig.value.healTextAnimation, OnAnimationComplete);
		}
	}

	void OnAnimationComplete(CombatTextBehaviour instance)
	{
		instance.Destroy();
	}
}
