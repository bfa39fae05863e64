using Entitas;
using UnityEngine;

/// <summary>
/// Runs per-frame view logic on every active unit: the model follows the body, faces the way the
/// unit faces, and its animator parameters follow the unit's movement, commands and hits. Active
/// units always have a model attached. Killed units keep only the position sync: their death
/// animation owns the animator until they are revived.
/// </summary>
public class UpdateUnitViewControllerSystem : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> group;

    public UpdateUnitViewControllerSystem(Contexts contexts)
    {
        gameContext = contexts.game;
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.Active));
    }

    public void Execute()
    {
        foreach (var e in group)
        {
            UnitViewController vc = e.unitViewController.value;
            vc.Execute();

            if (e.isKilled)
            {
                continue;
            }

            // With no horizontal facing the last side is kept. The art faces left, so a unit
            // facing right is flipped on x.
            Vector2 facing = e.facing.value;
            if (!Mathf.Approximately(facing.x, 0f))
            {
                e.wasFacingRight = facing.x > 0f;
            }
            Vector3 scale = vc.model.transform.localScale;
            scale.x = Mathf.Abs(scale.x) * (e.wasFacingRight ? -1f : 1f);
            vc.model.transform.localScale = scale;

            // A hero is on water where the footstep splashes: in the overworld, outside the Land
            // layer.
            if (e.hasPlayerId)
            {
                gameContext.UpdateUnitWaterWalkingSpeed(e, ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld &&
                    !Physics2D.OverlapPoint(e.position.value, Constants.LayerMask.Land));
            }

            UnitFlags flags = e.unitFlags.value;
            vc.SetAnimatorBool(Constants.AnimatorHash.IsRunningParam, e.isMoving);
            vc.SetAnimatorBool(Constants.AnimatorHash.IsFacingBackParam, facing.y > 0f);
            // Commands are held for their lifetime, so a press just before an animation ends still
            // starts the next attack or roll; the roll state consumes its command.
            vc.SetAnimatorBool(Constants.AnimatorHash.IsAttackingParam, e.hasAttackCommand && !flags.HasUnitFlag(UnitFlags.CannotAttack));
            vc.SetAnimatorBool(Constants.AnimatorHash.IsRollingParam, e.hasRollCommand && !flags.HasUnitFlag(UnitFlags.CannotRoll));
            vc.SetAnimatorFloat(Constants.AnimatorHash.AttackSpeedMultiplierParam,
                Formula.GetAttackSpeedMultiplier(e.stats.attackSpeed.Value, e.stats.increasedAttackSpeed.Value));
            vc.SetAnimatorFloat(Constants.AnimatorHash.MoveSpeedMultiplierParam, Formula.GetMoveSpeedMultiplier(e.stats.moveSpeed));
            vc.SetAnimatorBool(Constants.AnimatorHash.IsOnWaterParam, e.hasWaterWalkingStatMod);

            if (e.isHit)
            {
                vc.SetAnimatorTrigger(Constants.AnimatorHash.HitTrigger);
            }
        }
    }
}
