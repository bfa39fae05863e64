using UnityEngine;
using Entitas;
using Sirenix.OdinInspector;

/// <summary>
/// Physics body of a projectile; draws through a separately pooled ProjectileView and reports hits.
/// </summary>
[Game]
public class ProjectileViewController : Gardaro.Core.PoolableMonoBehaviour, IGameActiveListener
{
	public Rigidbody2D rb;
	public CircleCollider2D collider;

	[ShowInInspector]
	[ReadOnly]
	private ProjectileView view;
	private GameEntity entity;
	private float projectileHeight;

	public void Initialize(GameEntity entity, Vector3 launchPosition)
	{
		this.entity = entity;

		view = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<ProjectileView>();
		view.Initialize();
		view.skin.SetSkin(entity.projectileLaunchParams.value.projectileSkinData);
		// Trails show only for projectiles owned by a player-controlled entity.
		view.trailRenderer.enabled = entity.hasOwner && entity.owner.value.isPlayerControlled;
		view.trailRenderer.startColor = entity.projectileLaunchParams.value.projectileSkinData.playerTrailColor;
		view.trailRenderer.endColor = entity.projectileLaunchParams.value.projectileSkinData.playerTrailEndColor;


		gameObject.layer = Constants.Layer.Projectile;
		// The physics body stays at z 0; launch z is used only as a visual height offset.
		transform.position = new Vector3(launchPosition.x, launchPosition.y, 0.0f);
		// Height is kept positive so the sprite is lifted above the shadow whichever way z points.
		projectileHeight = Mathf.Abs(launchPosition.z);

		// The container is turned to face the camera, billboarding the sprite.
		view.containerTransform.localRotation = Camera.main.transform.rotation;
		view.projectileAndTrailTransform.localPosition = new Vector3(0.0f, projectileHeight, 0.0f);

		entity.AddGameActiveListener(this);
		// Applies the current active state now, since the listener only fires on later changes.
		OnActive(entity);
	}

	public void TearDown()
	{
		entity = null;
		view = null;
	}

	/// <summary>
	/// Keeps the view on the body, sorts by y, and mirrors the shrink scale onto sprite and shadow.
	/// </summary>
	public void Execute()
	{
		var pos = transform.position;
		view.transform.position = pos;
		view.sortingGroup.sortingOrder = Formula.GetSortingOrder(pos.y);

		Vector3 scale = transform.localScale;

		view.shadowTransform.localScale = scale;
		view.projectileAndTrailTransform.localScale = scale;
	}

	protected internal override void OnCreateInstance()
	{
		rb.simulated = false;
		collider.enabled = false;
	}

	/// <summary>
	/// The collider stays off until OnActive enables it for an active entity.
	/// </summary>
	protected internal override void OnGetInstance()
	{
		rb.simulated = true;
		collider.enabled = false;
		transform.localScale = Vector3.one;
	}

	protected internal override void OnReturnInstance()
	{
		rb.simulated = false;
		collider.enabled = false;

		// The view is released before TearDown clears the reference.
		view.Destroy();

		TearDown();
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		var unitViewController = collision.gameObject.GetComponentInParent<UnitViewController>();
		if(unitViewController != null)
		{
			// Are we allowed to attack this target? If this projectile was fired by a player we can attack monsters. If it was fired by a monster we can attack the player (even if
			// the monster if festive - we allow that for now for gameplay reasons).

			// Collide with player logic.
			bool canAttack = entity.unitTypeFilter.value.HasUnitTypeFilter(UnitTypes.Player) && unitViewController.entity.isPlayerControlled ||
				entity.unitTypeFilter.value.HasUnitTypeFilter(UnitTypes.Monster) && unitViewController.entity.isMonster;

			// Now check if this is the AI, if it is and it's had it's attack avoidance switch attack off.
			bool isAttackAvoidedByAI = unitViewController.entity.isAIPlayer && Random.value < Contexts.sharedInstance.config.gameConfig.value.companionAttackAvoidance;
			if(isAttackAvoidedByAI)
			{
				canAttack = false;
            }

			// A projectile without an owner can't hit the AI companion.
			bool hasOwner = entity.hasOwner;
			bool collidingWithRedCat = unitViewController.entity.isAIPlayer;
			if(!hasOwner && collidingWithRedCat)
			{
				canAttack = false;
            }

			if(canAttack)
			{
				// Create the collision.
				var position = transform.position;
				// Hit effects spawn at the projectile's visual height, not on the ground plane.
				position.z = -projectileHeight;
				Contexts.sharedInstance.game.CreateVFX(entity.projectileLaunchParams.value.projectileSkinData.vfxOnHit, position);
				Contexts.sharedInstance.combat.CreateProjectileHit(entity, unitViewController.entity);

				// Mark for destruction
				entity.projectileState.arrivedAtTarget = true;
			}
		}
		else
		{
			// Spawn VFX
			var position = transform.position;
			position.z = -projectileHeight;
            Contexts.sharedInstance.game.CreateVFX(entity.projectileLaunchParams.value.projectileSkinData.vfxOnHit, position);

			// Spawned SFX.
			Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.normalProjectileHit);

			// Mark for destroy;
			entity.projectileState.arrivedAtTarget = true;
		}
	}

	/// <summary>
	/// Collision follows the entity's active flag.
	/// </summary>
	public void OnActive(GameEntity entity)
	{
		collider.enabled = entity.isActive;
	}
}
