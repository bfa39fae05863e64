/*
 * Sets the constraints on every Rigidbody2D entity each frame, freezing either everything or only
 * rotation. The choice depends on player control, attacking, CannotMove and the Graviruff spell
 * flag, and NPCs are finally decided by whether they are moving.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// This system will lock / unlock a rigidbody
/// </summary>
public class UpdateRigidBodyConstraintSystem : IExecuteSystem
{
    private GameContext gameContext;
    private IGroup<GameEntity> rigidBodies;

    public UpdateRigidBodyConstraintSystem(Contexts contexts)
    {
        gameContext = contexts.game;
        rigidBodies = gameContext.GetGroup(GameMatcher.Rigidbody2D);
    }

    void IExecuteSystem.Execute()
    {
        foreach (var e in rigidBodies)
        {
            // A non-player unit freezes fully while attacking, or while it has CannotMove, unless
            // Graviruff is set; in those other cases only rotation is frozen, so the body can
            // still change position.
            if (!e.isPlayerControlled)
            {
                if (e.isAttacking)
                {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeAll;
                }
                else if (Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotMove) &&
                         (!e.hasSpellFlags || !Utils.HasSpellFlag(e.spellFlags.value, SpellFlags.Graviruff)))
                {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeAll;
                }
                else
                {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeRotation;
                }
            }
            else
            {
                // For players only CannotMove matters; attacking and Graviruff are ignored.
                if (Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotMove))
                {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeAll;
                }
                else
                {
                    e.rigidbody2D.value.constraints = RigidbodyConstraints2D.FreezeRotation;
                }
            }
            
            // The NPC rule runs last and overrides whatever was set above.
            if (e.isNPC)
            {
                e.rigidbody2D.value.constraints = e.isMoving
                    ? RigidbodyConstraints2D.FreezeRotation
                    : RigidbodyConstraints2D.FreezeAll;
            }
        }
    }
}
