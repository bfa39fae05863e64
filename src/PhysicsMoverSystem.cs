/*
 * Moves each entity that has a Rigidbody2D, a move direction and a move speed through MovePosition
 * by direction times speed times the fixed delta time, or zeroes its velocity when the unit cannot
 * move. Initialize fetches the time service and must run before Execute.
 */
using Entitas;
using UnityEngine;

public class PhysicsMoverSystem : IInitializeSystem, IExecuteSystem
{
	private ITimeService timeService;
    private IGroup<GameEntity> movers;

    public PhysicsMoverSystem(Contexts contexts)
	{
		movers = contexts.game.GetGroup(
			GameMatcher.AllOf(
				GameMatcher.Rigidbody2D,
				GameMatcher.MoveDirection,
				GameMatcher.MoveSpeed
			)
		);
	}

	public void Initialize()
	{
		timeService = Contexts.sharedInstance.framework.timeService.value;
    }

	public void Execute()
	{
		var fixedDeltaTime = timeService.fixedDeltaTime;
		var zero = Vector2.zero;

        // The unit and unitFlags components are read without checks, so every mover must also
        // carry them.
        foreach (var e in movers)
		{
			var rb = e.rigidbody2D.value;

			// Make sure we stop moving when we can't.
			if (
				Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotMove) ||
				e.unitFlags.value.HasUnitFlag(UnitFlags.CannotMoveOnItsOwn)
			)
			{
				rb.velocity = zero;
			}
			// Apply movement.
			else
			{
				// For example, direction (1,0), speed 5 and fixedDeltaTime 0.02 move the body 0.1
				// units this step.
				rb.MovePosition(rb.position + e.moveDirection.value * e.moveSpeed.value * fixedDeltaTime);
			}
		}
	}
}
