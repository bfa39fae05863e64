/*
 * Turns each one-shot projectile attack command entity into projectile spawn commands, then
 * destroys the command. For each attack it picks a launch point, aims from the source's facing,
 * the player's selected target, the nearest live monster in range, or a monster's AI target, and
 * stores the aim back as the source's facing. The firing pattern from the weapon or unit data
 * decides how many projectiles go where, and each one gets arming time, a lifetime timer and a
 * speed multiplier. The two buffers are reused across attacks to avoid allocating per shot.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Entitas.Unity;

public class ProcessProjectileAttackSystem : ReactiveSystem<GameEntity>
{
    GameConfigData gameData;
    /// <summary>
    /// Non-alloc overlap fills at most these 8 slots, so only up to 8 hitboxes are considered when
    /// auto-targeting.
    /// </summary>
    readonly Collider2D[] colliders = new Collider2D[8];
    readonly List<GameEntity> monsters = new List<GameEntity>();

    public ProcessProjectileAttackSystem(Contexts contexts) : base(contexts.game)
    {
        this.gameData = contexts.config.gameConfig.value;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            var source = entity.projectileAttack.source;
            var projectileLaunchParams = entity.projectileLaunchParams.value;

            // A position already on the attack entity overrides the model's launch points.
            var launchPosition = entity.hasPosition ? entity.position.value : GetLaunchPosition(source);

            // Player shots test monster hitboxes and monster shots test player hitboxes, so sides
            // never hit themselves.
            var layerMask = source.isPlayerControlled
                ? Constants.LayerMask.MonsterHitbox
                : Constants.LayerMask.PlayerHitbox;

            var projectileSkinData = projectileLaunchParams.projectileSkinData;
            var attackRange = source.attackRange.value;
            var armingTime = projectileLaunchParams.armingTime;
            var lifetime = projectileLaunchParams.lifetime;
            var vfxOnAttack = projectileSkinData.vfxOnAttack;
            var sfxOnAttack = projectileSkinData.sfxOnAttack;

            var firingPattern = GetFiringPattern(source);

            // Fallback aim when no target is found: the source keeps shooting the way it faces.
            Vector3 launchDirection = source.facing.value;

            var input = Contexts.sharedInstance.input;
            GameEntity selectedTarget = null;
            if (source.isPlayerControlled)
            {
                // An explicitly selected target wins over auto-targeting.
                if (input.hasInputSelectedGameEntity)
                {
                    selectedTarget = input.inputSelectedGameEntity.value;
                    launchDirection = Vector3.Normalize(selectedTarget.position.value - source.position.value);
                }
                else
                {
                    // Without a selection, the nearest live monster inside attack range is chosen;
                    // with none, the facing stays as is.
                    ScanForTargetableMonsters(source.position.value, source.attackRange.value, layerMask);
                    var nearestMonster = PickNearestMonster(source.position.value);
                    if (nearestMonster != null)
                    {
                        selectedTarget = nearestMonster;
                        var delta = selectedTarget.position.value - source.position.value;
                        var distance = delta.magnitude;
                        launchDirection = delta / distance;
                    }
                }
                // Writing the aim back turns the shooter toward what it shot at.
                source.facing.value = launchDirection;
            }
            else // monster
            {
                // A monster with no AI target fires along its current facing.
                selectedTarget = source.aIState.target;
                if (selectedTarget != null)
                {
                    launchDirection = (selectedTarget.position.value - source.position.value).normalized;
                }
                source.facing.value = launchDirection;
            }

            if (firingPattern.type == ProjectileFiringPattern.PatternType.Direct)
            {
                var targetPosition = launchPosition + launchDirection * attackRange;

                ShootToPosition(projectileLaunchParams, source, launchPosition, targetPosition, armingTime, lifetime);
            }

            if (firingPattern.type == ProjectileFiringPattern.PatternType.Spread)
            {
                for (var i = 0; i < firingPattern.numberOfProjectiles; i++)
                {
                    // Directions ignore the aim and start at world right; 360 / n is integer
                    // division, e.g. n 4 gives 0, 90, 180 and 270.
                    float angle = i * (360 / firingPattern.numberOfProjectiles);
                    var direction = Quaternion.Euler(0f, 0f, angle) * Vector3.right;

                    var targetPosition = launchPosition + direction * attackRange;

                    ShootToPosition(projectileLaunchParams, source, launchPosition, targetPosition, armingTime, lifetime);
                }
            }

            if (firingPattern.type == ProjectileFiringPattern.PatternType.Cone)
            {
                for (var i = 0; i < firingPattern.numberOfProjectiles; i++)
                {
                    // Angles start at -coneAngle/2 and step by coneAngle/(n-1). For example, coneAngle
                    // 60 and n 3 give -30, 0 and 30, so the fan is centred on the aim.
                    float angle = firingPattern.numberOfProjectiles > 1
                        ? i * firingPattern.coneAngle / (firingPattern.numberOfProjectiles - 1f) - firingPattern.coneAngle / 2f
                        : 0f;
                    // The fan rotates around the aim direction about Z, unlike Spread.
                    var direction = Quaternion.Euler(0f, 0f, angle) * launchDirection;

                    var targetPosition = launchPosition + direction * attackRange;

                    ShootToPosition(projectileLaunchParams, source, launchPosition, targetPosition, armingTime, lifetime);
                }
            }

            // Effect is placed 0.1 units ahead of the launch point along the aim.
            Contexts.sharedInstance.game.CreateVFX(vfxOnAttack, launchPosition + launchDirection * 0.1f);
            Contexts.sharedInstance.audio.CreateSFX(sfxOnAttack);

            // remove attack entity
            entity.Destroy();
        }
    }

    /// <summary>
    /// Re-checked because the collector can hold entities whose attack component was removed before
    /// this run.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasProjectileAttack;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.ProjectileAttack);
    }

    Vector3 GetLaunchPosition(GameEntity source)
    {
        if (source.isMonster)
        {
            return source.unitViewController.value.model.backLaunchPoint.position;
        }
        else
        {
            // Facing with y above 0.075 counts as facing away, so the back launch point is used;
            // monsters always use the back one.
            var facingNorth = source.facing.value.y > 0.075f;
            return facingNorth
                ? source.unitViewController.value.model.backLaunchPoint.position
                : source.unitViewController.value.model.frontLaunchPoint.position;
        }
    }

    void ShootToPosition(ProjectileLaunchParams projectileLaunchParams, GameEntity source, Vector3 launchPosition, Vector3 targetPosition, float armingTime, float lifetime)
    {
        var projectile = Contexts.sharedInstance.game.CreateProjectileCommand(ProjectileCommand.Spawn, projectileLaunchParams, source, launchPosition, targetPosition);

        // Arming time is counted down by UpdateProjectileArmingStateSystem before the projectile
        // becomes active.
        projectile.AddProjectileArmingTime(armingTime);
        projectile.AddTimer(lifetime, true);

        // Players take the multiplier from their equipped weapon, and get none if no weapon is
        // equipped; monsters take it from unit data.
        if (source.isPlayerControlled)
        {
            var weapon = ScriptingUtils.GetEquippedItemOnCharacter(source.playerCharacter.value, CatQuest.Data.EquipmentPartType.Weapon);
            if (weapon.equipment != null)
            {
                projectile.AddMoveSpeedMultiplier(weapon.equipment.itemData.projectileSpeedMultiplier);
            }
        }
        else
        {
            projectile.AddMoveSpeedMultiplier(source.unit.data.projectileSpeedMultiplier);
        }
    }

    void ScanForTargetableMonsters(Vector3 position, float maxRange, int mask)
    {
        monsters.Clear();
        // Each hit collider's GameObject is mapped back to its linked game entity.
        var collidersCount = Physics2D.OverlapCircleNonAlloc(position, maxRange, colliders, mask);
        for (var i = 0; i < collidersCount; i++)
        {
            monsters.Add(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
        }
    }

    GameEntity PickNearestMonster(Vector3 position)
    {
        GameEntity nearestMonster = null;
        var nearestDistanceSqr = float.PositiveInfinity;

        foreach (var monster in monsters)
        {
            // Killed monsters may still have live hitboxes, so they are skipped here.
            if (monster.isKilled)
            {
                continue;
            }

            var delta = monster.position.value - position;

            // Squared distances order the same as distances and avoid a square root; with no
            // candidates the result stays null.
            if (delta.sqrMagnitude < nearestDistanceSqr)
            {
                nearestDistanceSqr = delta.sqrMagnitude;
                nearestMonster = monster;
            }
        }

        return nearestMonster;
    }

    ProjectileFiringPattern GetFiringPattern(GameEntity entity)
    {
        if (entity.isPlayerControlled)
        {
            var weapon = ScriptingUtils.GetEquippedItemOnCharacter(entity.playerCharacter.value, CatQuest.Data.EquipmentPartType.Weapon);
            return weapon.equipment.itemData.projectileFiringPattern;
        }
        else
        {
            return entity.unit.data.projectileFiringPattern;
        }

    }
}
