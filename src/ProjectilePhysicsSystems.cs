/*
 * Runs a projectile's life as four systems over the game context. CreateProjectileSystem turns
 * each command entity into a new projectile entity, seeding speed, direction, stats and flight
 * state from the first motion phase, and then destroys the command.
 * CreateProjectileViewControllerSystem gives each projectile that lacks one a pooled view
 * controller. DestroyProjectileSystem starts a 0.25 shrink once the timer completes or
 * arrivedAtTarget is set (the view controller sets it on a trigger hit) and flags the entity
 * destroyed at zero. DestroyProjectileViewControllerSystem then releases the view controllers of
 * destroyed entities.
 */
using Entitas;
using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

public class CreateProjectileSystem : IExecuteSystem
{
	private GameContext gameContext;
	private IGroup<GameEntity> group;
	private List<GameEntity> entities = new List<GameEntity>();

	public CreateProjectileSystem(Contexts contexts)
	{
		gameContext = contexts.game;
		group = gameContext.GetGroup(GameMatcher.ProjectileCommand);
	}

	public void Execute()
	{
		// GetEntities fills a snapshot, so destroying commands inside the loop does not change
		// what is being iterated.
		group.GetEntities(entities);
		foreach(var projectileEntity in entities)
		{
			// Position, target position, move speed multiplier, stats, unit type filter and launch
			// params are read without checks, so every command must carry them.
			var launchParams = projectileEntity.projectileLaunchParams.value;
			var motionData = launchParams.projectileMotionData;
			// An empty motionPhases array throws here.
			var firstPhase = motionData.motionPhases[0];
			var acceleration = Formula.FloatWithRange(firstPhase.acceleration, firstPhase.accelerationRange);
			// If the target equals the launch point, normalized yields the zero vector, and the
			// projectile gets no facing or direction.
			var firingVector = projectileEntity.projectileTargetPosition.value - projectileEntity.position.value;
			var normalizedFiringVector = (firingVector).normalized;

			GameEntity p = gameContext.CreateEntity();

			p.isProjectile = true;
			// Owner and target entity are optional and copied only when the command has them.
			if(projectileEntity.hasOwner)
			{
				p.AddOwner(projectileEntity.owner.value);
			}
			if(projectileEntity.hasProjectileTargetEntity)
			{
				p.AddProjectileTargetEntity(projectileEntity.projectileTargetEntity.value);
			}
			p.AddProjectileTargetPosition(projectileEntity.projectileTargetPosition.value);
			p.AddProjectileLaunchParams(projectileEntity.projectileLaunchParams.value);
			p.AddPosition(projectileEntity.position.value);
			p.AddMoveAcceleration(acceleration);
			p.AddMoveSpeedMultiplier(projectileEntity.moveSpeedMultiplier.value);
			p.AddFacing(normalizedFiringVector);
			p.AddMoveDirection(normalizedFiringVector);
			// An explicit speed on the command overrides the speed derived from the first phase's
			// speed and speedRange.
			if(projectileEntity.hasMoveSpeed)
			{
				p.AddMoveSpeed(projectileEntity.moveSpeed.value);
			}
			else
			{
				var speed = Formula.FloatWithRange(firstPhase.speed, firstPhase.speedRange);
				p.AddMoveSpeed(speed);
			}
			p.AddProjectileStats(
				projectileEntity.projectileStats.damage,
				projectileEntity.projectileStats.damageBuff,
				projectileEntity.projectileStats.usePercentageDamage,
				projectileEntity.projectileStats.percentageDamageToPlayer,
				projectileEntity.projectileStats.percentageDamageToEnemy,
				projectileEntity.projectileStats.elementalType
			);
			// Flight state starts at phase index 0, with the launch and current positions both at
			// the launch point, no current or next phase, and zero distance, zero time alive and
			// no arrival.
			p.AddProjectileState(
				0,
				projectileEntity.position.value,
				projectileEntity.position.value,
				projectileEntity.projectileTargetPosition.value,
				firstPhase.throwVector,
				null,
				null,
				0.0f,
				0.0f,
				false
			);
			// Stores the first phase's raw settings, including the ranges, next to the derived
			// speed and acceleration above.
			p.AddProjectileMotionPhase(
				firstPhase.driver,
				firstPhase.acceleration,
				firstPhase.accelerationRange,
				firstPhase.speed,
				firstPhase.speedRange,
				firstPhase.minSpeed,
				firstPhase.maxSpeed
			);
			p.AddUnitTypeFilter(projectileEntity.unitTypeFilter.value);
			// Uses the command's arming time component and falls back to 0 when it is absent; the
			// launch params' armingTime is not used here.
			var armingTime = projectileEntity.hasProjectileArmingTime ? projectileEntity.projectileArmingTime.value : 0.0f;
			p.AddProjectileArmingTime(armingTime);
			// Timer state is copied only when the command has a timer.
			if(projectileEntity.hasTimer)
			{
				p.AddTimer(projectileEntity.timer.remainingTime, projectileEntity.timer.update);
			}

			// Destroy the command's values entity that we no longer need;
			projectileEntity.Destroy();
		}
	}
}

/// <summary>
/// Attaches a pooled view controller to each projectile that lacks one; Initialize must run before
/// Execute so the pool service is set.
/// </summary>
public class CreateProjectileViewControllerSystem : IInitializeSystem, IExecuteSystem
{
	private FrameworkContext frameworkContext;
	private IGameObjectPoolService poolService;
	private IGroup<GameEntity> group;
	private List<GameEntity> entities = new List<GameEntity>();

	public CreateProjectileViewControllerSystem(Contexts contexts)
	{
		frameworkContext = contexts.framework;
		group = contexts.game.GetGroup(
			GameMatcher.AllOf(
				GameMatcher.Projectile,
				GameMatcher.ProjectileLaunchParams
			)
			.NoneOf(
				GameMatcher.ProjectileViewController
			)
		);
	}

	public void Initialize()
	{
		poolService = frameworkContext.gameObjectPoolService.value;
	}

	public void Execute()
	{
		// A snapshot is needed because adding the view controller removes the entity from this
		// NoneOf group during the loop.
		group.GetEntities(entities);

		foreach(var projectileEntity in entities)
		{
			ProjectileViewController pvc = poolService.GetInstance<ProjectileViewController>();
			// Places the controller at the entity's position and sets up its pooled view, skin and
			// trail before the component is added.
			pvc.Initialize(projectileEntity, projectileEntity.position.value);
			projectileEntity.AddProjectileViewController(pvc);
		}
	}
}

public class DestroyProjectileSystem : IExecuteSystem
{
	private IGroup<GameEntity> group;

	public DestroyProjectileSystem(Contexts contexts)
	{
		group = contexts.game.GetGroup(
			GameMatcher.AllOf(
				GameMatcher.Projectile
			)
		);
	}

	public void Execute()
	{
		var dt = UnityEngine.Time.deltaTime;

		// Group membership depends only on the Projectile flag, so adding TimedDestroy or setting
		// isDestroyed inside the loop leaves the iterated group unchanged.
		foreach (var projectileEntity in group)
		{
			if(projectileEntity.hasTimedDestroy)
			{
				// Clamped at 0 so the countdown never goes negative.
				projectileEntity.timedDestroy.remainingTime = UnityEngine.Mathf.Max(projectileEntity.timedDestroy.remainingTime - dt, 0.0f);

				if(projectileEntity.timedDestroy.remainingTime <= 0.0f)
				{
					projectileEntity.isDestroyed = true;
				}

				// Lerp clamps this to 0..1; starting from 0.25 the scale begins at 0.5 and shrinks
				// to 0 with the countdown, for example 0.1 left gives a scale of 0.2.
				float amount = projectileEntity.timedDestroy.remainingTime / 0.5f;

				projectileEntity.projectileViewController.value.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, amount);

			}
			else if(projectileEntity.isTimerComplete || projectileEntity.projectileState.arrivedAtTarget)
			{
				// Runs only while no TimedDestroy exists and a view controller is present; it
				// starts a 0.25 countdown and disables the collider so no more hits register
				// during the shrink.
				if(projectileEntity.hasProjectileViewController)
				{
					projectileEntity.AddTimedDestroy(0.25f);
					projectileEntity.projectileViewController.value.collider.enabled = false;
                }
			}
		}
	}
}

/// <summary>
/// Releases the view controller of each projectile flagged as destroyed.
/// </summary>
public class DestroyProjectileViewControllerSystem : IExecuteSystem
{
	private IGroup<GameEntity> group;
	private List<GameEntity> entities = new List<GameEntity>();

	public DestroyProjectileViewControllerSystem(Contexts contexts)
	{
		group = contexts.game.GetGroup(
			GameMatcher.AllOf(
				GameMatcher.ProjectileViewController,
				GameMatcher.Destroyed
			)
		);
	}

	public void Execute()
	{
		// A snapshot is needed because removing the component drops the entity from this group
		// during the loop.
		group.GetEntities(entities);

		foreach(var entity in entities)
		{
			var view = entity.projectileViewController.value;
			view.Destroy();
			// Removing the component keeps the same view from being destroyed again next frame.
			entity.RemoveProjectileViewController();
		}
	}
}
