/*
 * Owns every world-space UI element in a level and routes entity events to them. Trigger-group
 * changes add or remove interaction buttons, monsters entering combat get health bars, and a
 * revive count reaching zero creates a revive bar and circle. Two player arrows are kept and faded
 * by game mode and HUD visibility. Three dictionaries keyed by entity hold the live controllers,
 * and Execute moves them each frame. Initialize must run before Execute or TearDown, since it
 * fills the pool service, prefabs and groups they use.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Gardaro.Core;
using I2.Loc;

public class WorldUIViewController : MonoBehaviour,
		IReviveCountListener,
		IReviveCountRemovedListener,
		IKilledListener,
		IDespawnedListener,
		IGameModeListener,
		IHUDVisibleListener,
		IInCombatModeRemovedListener
{
	private IGameObjectPoolService poolService;
	/// <summary>
	/// Maps each trigger entity to its button, so leaving the group can find and remove the right
	/// one.
	/// </summary>
	private Dictionary<GameEntity, WorldUIButtonViewController> worldButtons = new Dictionary<GameEntity, WorldUIButtonViewController>();
	private Dictionary<GameEntity, WorldUIHealthBarViewController> healthBars = new Dictionary<GameEntity, WorldUIHealthBarViewController>();
	private Dictionary<GameEntity, WorldUIReviveBarViewController> reviveBars = new Dictionary<GameEntity, WorldUIReviveBarViewController>();

	private GameObject worldButtonPrefab;
	private GameObject reviveBarPrefab;
	private GameObject healthBarPrefab;
	private GameObject playerArrowPrefab;
	private GameObject reviveCirclePrefab;
	private IGroup<GameEntity> triggerGroup;
	private IGroup<GameEntity> monstersInCombat;

	// World UI
	private bool showPlayerArrows;
	private WorldUIPlayerArrrowViewController p1Arrow;
	private WorldUIPlayerArrrowViewController p2Arrow;
	private WorldUIReviveCircleViewController reviveCircle;

	public void Initialize()
	{
		// The `as` cast yields null if the registered service is a different implementation.
		poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value as UnityGameObjectPoolService;

		var gameConfig = Contexts.sharedInstance.config.gameConfig.value;
		worldButtonPrefab = gameConfig.prefabs.worldButton;
		reviveBarPrefab = gameConfig.prefabs.reviveBar;
		healthBarPrefab = gameConfig.prefabs.healthBar;
		playerArrowPrefab = gameConfig.prefabs.playerArrow;
		reviveCirclePrefab = gameConfig.prefabs.reviveCircle;

		triggerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(
				GameMatcher.Trigger
			));
		
		triggerGroup.OnEntityAdded += TriggerGroup_OnEntityAdded;
		triggerGroup.OnEntityRemoved += TriggerGroup_OnEntityRemoved;

		// Entities with player ids 0 and 1 must exist when this runs, because their revive events
		// are subscribed here.
		var e0 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		var e1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
		e0.AddReviveCountListener(this);
		e0.AddReviveCountRemovedListener(this);
		e1.AddReviveCountListener(this);
		e1.AddReviveCountRemovedListener(this);

		monstersInCombat = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(
				GameMatcher.Monster,
				GameMatcher.InCombatMode
			));

		monstersInCombat.OnEntityAdded += MonstersInCombat_OnEntityAdded;

		// The two arrows are taken from the pool once and reused for the controller's lifetime;
		// TearDown destroys them.
		p1Arrow = poolService.GetInstance<WorldUIPlayerArrrowViewController>(playerArrowPrefab);
		p2Arrow = poolService.GetInstance<WorldUIPlayerArrrowViewController>(playerArrowPrefab);

		Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
		Contexts.sharedInstance.gUI.hUDVisibleEntity.AddHUDVisibleListener(this);
		// Calling this once here makes the arrows match the current mode and HUD state before any
		// change event arrives.
		UpdatePlayerArrowVisibility();
	}

	public void Execute()
	{
		foreach (var kvp in reviveBars)
		{
			var controller = kvp.Value;
			var entity = kvp.Key;
			controller.Execute();
		}

		foreach (var kvp in healthBars)
		{
			var controller = kvp.Value;
			var entity = kvp.Key;
			controller.Execute();
		}

		// The arrows are re-bound to the current player entities each frame and placed on their
		// unit views.
		if (showPlayerArrows)
		{
			var e0 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
			var e1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

			p1Arrow.Initialize(e0);
			p2Arrow.Initialize(e1);

			p1Arrow.transform.position = e0.unitViewController.value.transform.position;
			p2Arrow.transform.position = e1.unitViewController.value.transform.position;
		}

		// The Unity bool test is also false for a destroyed object, not only for null.
		if (reviveCircle)
		{
			reviveCircle.Execute();
		}
	}

	private void TriggerGroup_OnEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		ShowWorldButton(entity);
	}

	private void TriggerGroup_OnEntityRemoved(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		HideWorldButton(entity);
	}

	private void ShowWorldButton(GameEntity triggerEntity)
	{
		var controller = poolService.GetInstance<WorldUIButtonViewController>(worldButtonPrefab);
		controller.transform.SetParent(Contexts.sharedInstance.gUI.gUIBase.value.worldButtonAnchor);
		controller.transform.localScale = Vector3.one * Contexts.sharedInstance.config.cameraPreset.value.uiScales.worldButton;
		// The button is positioned once at the trigger's transform and does not follow it
		// afterwards.
		controller.position = triggerEntity.trigger.value.transform.position;
		controller.HideText();

		var triggerPortal = triggerEntity.trigger.value as PortalTrigger;
		if (triggerPortal != null)
		{
			// Only entry portals to a scene above level 0 get a label; for level 3, LEVEL_FORMAT
			// is filled with 3.
			bool showLevelText = !triggerPortal.isExitPortal && triggerPortal.destinationScene.sceneLevel > 0;
			if (showLevelText)
			{
				controller.ShowText(string.Format(ScriptLocalization.Script.LEVEL_FORMAT, triggerPortal.destinationScene.sceneLevel));
			}
			controller.SetIcon(WorldUIButtonViewController.ButtonIcon.Cave);
		}

		var triggerCheckpoint = triggerEntity.trigger.value as CheckpointTrigger;
		if (triggerCheckpoint != null)
		{
			controller.SetIcon(WorldUIButtonViewController.ButtonIcon.SaveStone);
		}

		var triggerChest = triggerEntity.trigger.value as ChestTrigger;
		if (triggerChest != null)
		{
			controller.SetIcon(WorldUIButtonViewController.ButtonIcon.Chest);
		}

		// The type checks run in order, so a trigger matching more than one type ends up with the
		// icon of the last match.
		var triggerInteractable = triggerEntity.trigger.value as Interactable;
		if (triggerInteractable != null)
		{
			controller.SetIcon(WorldUIButtonViewController.ButtonIcon.Inspect);
		}

		controller.SetKey(triggerEntity.trigger.value.requiredKey);
		// Add requires that the entity has no button yet; HideWorldButton removes the entry when
		// the entity leaves the group.
		worldButtons.Add(triggerEntity, controller);
		controller.Show();
	}

	private void HideWorldButton(GameEntity triggerEntity)
	{
		WorldUIButtonViewController controller;
		if (worldButtons.TryGetValue(triggerEntity, out controller))
		{
			controller.HideAndDestroy();
			worldButtons.Remove(triggerEntity);
		}
	}

	private void MonstersInCombat_OnEntityAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
	{
		WorldUIHealthBarViewController controller;
		// A monster that already has a bar keeps it, so re-entering combat does not create a
		// second one.
		if (!healthBars.TryGetValue(entity, out controller))
		{
			controller = poolService.GetInstance<WorldUIHealthBarViewController>(healthBarPrefab);
			controller.Initialize(entity);
			healthBars.Add(entity, controller);
			// Leaving combat, dying or despawning each lead to TearDownHealthBar, and the lookup
			// there makes extra calls harmless.
			entity.AddInCombatModeRemovedListener(this);
			entity.AddKilledListener(this);
			entity.AddDespawnedListener(this);
		}
	}

	public void OnKilled(GameEntity entity)
	{
		TearDownHealthBar(entity);
	}

	public void OnDespawned(GameEntity entity)
	{
		TearDownHealthBar(entity);
	}

	public void TearDown()
	{
		// Clearing the dictionaries only drops the references here; pooled controllers in them are
		// not destroyed.
		worldButtons.Clear();
		healthBars.Clear();
		reviveBars.Clear();

		triggerGroup.OnEntityAdded -= TriggerGroup_OnEntityAdded;
		triggerGroup.OnEntityRemoved -= TriggerGroup_OnEntityRemoved;
		monstersInCombat.OnEntityAdded -= MonstersInCombat_OnEntityAdded;

		Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this, true);
		Contexts.sharedInstance.gUI.hUDVisibleEntity.RemoveHUDVisibleListener(this, false);

		p1Arrow.Destroy();
		p2Arrow.Destroy();
	}

	private void TearDownHealthBar(GameEntity entity)
	{
		WorldUIHealthBarViewController controller;
		if (healthBars.TryGetValue(entity, out controller))
		{
			// The entry is removed before Destroy, so Execute no longer iterates this controller.
			healthBars.Remove(entity);
			controller.Destroy();
			entity.RemoveKilledListener(this, true);
			entity.RemoveDespawnedListener(this, true);
		}
	}

	#region "Revive"
	
	public void OnReviveCount(GameEntity entity, int value)
	{
		// A count of zero marks the start of a revive; later counts reach the bar through its own
		// listener.
		if (value == 0)
		{
			var controller = poolService.GetInstance<WorldUIReviveBarViewController>(reviveBarPrefab);
			reviveBars.Add(entity, controller);
			controller.Initialize(entity);

			// A single field holds the circle, so Execute drives only the most recently created
			// one.
			reviveCircle = poolService.GetInstance<WorldUIReviveCircleViewController>(reviveCirclePrefab);
			reviveCircle.Initialize(entity);
		}
	}

	public void OnReviveCountRemoved(GameEntity entity)
	{
		WorldUIReviveBarViewController controller;
		if (reviveBars.TryGetValue(entity, out controller))
		{
			// The bar ends itself, fading out unless the entity was killed; the circle shrinks and
			// then destroys itself.
			controller.TearDown();
			reviveBars.Remove(entity);

			reviveCircle.TearDown();
			// Clearing the field stops Execute from driving a circle that is shrinking away.
			reviveCircle = null;
		}
	}

	#endregion "Revive"

	private void UpdatePlayerArrowVisibility()
	{
		var isCoop = Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer;
		var isHudVisible = Contexts.sharedInstance.gUI.hUDVisible.value;
		// Arrows show only in two-player mode with the HUD visible; any other combination fades
		// them out.
		showPlayerArrows = isCoop && isHudVisible;

		if (showPlayerArrows)
		{
			p1Arrow.FadeIn();
			p2Arrow.FadeIn();
		}
		else
		{
			p1Arrow.FadeOut();
			p2Arrow.FadeOut();
		}
	}

	public void OnGameMode(GameStateEntity entity, GameMode value)
	{
		UpdatePlayerArrowVisibility();
	}

	public void OnHUDVisible(GUIEntity entity, bool isVisible)
	{
		UpdatePlayerArrowVisibility();
	}

	public void OnInCombatModeRemoved(GameEntity entity)
	{
		TearDownHealthBar(entity);
	}
}
