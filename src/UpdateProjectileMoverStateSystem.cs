/*
 * Advances each projectile along its sequence of motion phases, each driven by either Guidance
 * toward the target or a straight Throw vector. Near a phase's end it runs both the current and
 * the next driver and blends their speed and position by how far through the blend window the
 * projectile is, then advances to the next phase when past stopAt or the phase timeout. The state
 * component is edited in place, so distance, time alive, phase index and the cached throw vector
 * carry across frames.
 */
using Entitas;
using UnityEngine;
using CatQuest.Data;
using CatQuest.Projectiles;

/// <summary>
/// Updates projectiles' MotionPhase and position.
/// </summary>
public class UpdateProjectileMoverStateSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public UpdateProjectileMoverStateSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Projectile));
    }

    public void Execute()
    {
        // Uses Unity's frame delta directly, not the framework time service used for arming.
        var dt = Time.deltaTime;
        
        foreach (var e in group)
        {
            var state = e.projectileState;
            var motionData = e.projectileLaunchParams.value.projectileMotionData;
            // currentMotionPhaseIndex is only raised while a later phase exists, so this index
            // stays in range.
            var motionPhase = motionData.motionPhases[state.currentMotionPhaseIndex];

            // internal values
            var p = state.currentPosition;

            // get input values
            state.targetPosition = e.projectileTargetPosition.value;
            
            // Added at spawn by ProcessProjectileAttackSystem, but only when a multiplier is
            // available.
            var speedMultiplier = e.moveSpeedMultiplier.value;

            // create anchor variables
            Vector3 newP;

            // early-out if projectile has arrived at destination
            if (state.arrivedAtTarget || ((Vector2)(state.targetPosition - p)).sqrMagnitude < 0.01f)
            {
                // Within 0.1 units in XY counts as arrived; from then on the projectile is frozen
                // and its time alive stops growing.
                state.arrivedAtTarget = true;
                continue;
            }

            // calculate throw vector, if required by motion phase and if we have just switched into it
            if (state.currentPhase != motionPhase && motionPhase.driver == MotionDriverType.Throw)
            {
                // Recomputed only on entering a Throw phase, so the random throw direction stays
                // fixed for that phase.
                state.throwVector = GetThrowVector(motionPhase, e.moveDirection.value);
                state.currentPhase = motionPhase;
            }

            // run multi-driver blend iff we have a next phase
            if (state.currentMotionPhaseIndex < motionData.motionPhases.Length-1)
            {
                float distance = 0;
                bool blend = false;

                // calculate blend distance from start or from arrival
                if (motionPhase.blendAt >= 0)
                {   
                    // Non-negative blendAt measures the window by distance travelled from launch.
                    distance = GetDistanceTravelled(e);
                }
                else if (motionPhase.blendAt < 0)
                {
                    // Negative blendAt measures by distance left, negated; blendAt -3 and stopAt
                    // -1 blend while 1 to 3 units remain, and remaining 2 gives (-2 + 3) / (-1 +
                    // 3) = 0.5.
                    distance = -GetDistanceRemaining(e);
                }

                // if current phase requires blending
                if (distance >= motionPhase.blendAt && distance <= motionPhase.stopAt && motionPhase.blendAt != motionPhase.stopAt)
                {
                    float lastSpeed;
                    Vector3 lastPosition;
                    // Both drivers start from the same current position and speed, so their
                    // outputs can be blended.
                    ExecuteMotionPhaseDriver(motionPhase, e, dt, speedMultiplier, out lastSpeed, out lastPosition);

                    var nextMotionPhase = motionData.motionPhases[state.currentMotionPhaseIndex+1];

                    // calculate throw vector, if required by motion phase and if we have just switched into it
                    if (state.nextPhase != nextMotionPhase && nextMotionPhase.driver == MotionDriverType.Throw)
                    {
                        state.throwVector = GetThrowVector(nextMotionPhase, e.moveDirection.value);
                        state.nextPhase = nextMotionPhase;
                    }

                    float nextSpeed;
                    Vector3 nextPosition;
                    ExecuteMotionPhaseDriver(nextMotionPhase, e, dt, speedMultiplier, out nextSpeed, out nextPosition);

                    // The factor is offset by blendAt. For example, blendAt 2, stopAt 6 and
                    // distance 4 give 2/4 = 0.5.
                    var blendFactor = (distance - motionPhase.blendAt) / (motionPhase.stopAt - motionPhase.blendAt);

                    // The blended speed becomes the start speed for both drivers next frame.
                    e.moveSpeed.value = Formula.Blend(lastSpeed, nextSpeed, blendFactor);
                    newP = Formula.Blend(lastPosition, nextPosition, blendFactor);

                    // Distance is summed along the path actually taken, not straight-line from
                    // launch.
                    state.distanceTravelled += (newP - p).magnitude;

                    state.currentPosition = newP;
                }
                else
                {
                    // if we have reached the stop-distance or timeout
                    if (distance > motionPhase.stopAt || (motionPhase.timeout > 0f && state.timeAlive > motionPhase.timeout))
                    {
                        // Safe because this branch runs only when a later phase exists.
                        state.currentMotionPhaseIndex++;
                        motionPhase = motionData.motionPhases[state.currentMotionPhaseIndex];

                        state.currentPhase = motionPhase;

                        // calculate throw vector, if required by motion phase and if we have just switched into it
                        if (state.nextPhase != motionPhase && motionPhase.driver == MotionDriverType.Throw)
                        {
                            state.throwVector = GetThrowVector(motionPhase, e.moveDirection.value);
                            state.nextPhase = null;
                        }
                    }

                    // The chosen driver writes the new speed straight into the move-speed
                    // component.
                    ExecuteMotionPhaseDriver(motionPhase, e, dt, speedMultiplier, out e.moveSpeed.value, out newP);

                    state.distanceTravelled += (newP - p).magnitude;

                    state.currentPosition = newP;
                }
            }
            else
            {
                // The last phase never advances; it runs until arrival.
                ExecuteMotionPhaseDriver(motionPhase, e, dt, speedMultiplier, out e.moveSpeed.value, out newP);
                
                state.distanceTravelled += (newP - p).magnitude;
                
                state.currentPosition = newP;
            }

            state.timeAlive += dt;
        }
    }

    float GetDistanceTravelled(GameEntity e)
    {
        return e.projectileState.distanceTravelled;
    }

    float GetDistanceRemaining(GameEntity e)
    {
        return (e.projectileState.targetPosition - e.projectileState.currentPosition).magnitude;
    }

    Vector3 GetThrowVector(MotionPhase motionPhase, Vector3 facing)
    {
        // Picks one of two configured angle ranges with equal odds; the second range is negated.
        var z = Random.value > 0.5f
            ? Random.Range(motionPhase.negativeMinimum, motionPhase.negativeMaximum)
            : -Random.Range(motionPhase.positiveMinimum, motionPhase.positiveMaximum);
        // The throw vector is rotated to the facing direction, then tilted by the random angle
        // about Z.
        return Quaternion.Euler(0, 0, z) * Quaternion.LookRotation(facing) * motionPhase.throwVector;
    }

    void ExecuteMotionPhaseDriver(MotionPhase phase, GameEntity e, float dt, float speedMultiplier, out float speed, out Vector3 position)
    {
        switch (phase.driver)
        {
            case MotionDriverType.Throw:
                ExecuteThrowDriver(phase, e, dt, speedMultiplier, out speed, out position);
                break;
            case MotionDriverType.Guidance:
            // Any driver other than Throw falls back to Guidance.
            default:
                ExecuteGuidanceDriver(phase, e, dt, speedMultiplier, out speed, out position);
                break;
        }
    }

    void ExecuteGuidanceDriver(MotionPhase phase, GameEntity e, float dt, float speedMultiplier, out float speed, out Vector3 position)
    {
        // The multiplier is applied after the clamp, so speed can exceed maxSpeed and feeds next
        // frame's clamp; speed 4, acceleration 10, dt 0.1, max 6 and multiplier 1.5 give 5 × 1.5 =
        // 7.5.
        speed = Mathf.Clamp(e.moveSpeed.value + phase.acceleration * dt, phase.minSpeed, phase.maxSpeed) * speedMultiplier;
        // MoveTowards never overshoots the target, unlike the Throw driver.
        position = Vector3.MoveTowards(e.projectileState.currentPosition, e.projectileState.targetPosition, speed * dt);
    }

    void ExecuteThrowDriver(MotionPhase phase, GameEntity e, float dt, float speedMultiplier, out float speed, out Vector3 position)
    {
        speed = Mathf.Clamp(e.moveSpeed.value + phase.acceleration * dt, phase.minSpeed, phase.maxSpeed) * speedMultiplier;
        position = e.projectileState.currentPosition + e.projectileState.throwVector * speed * dt;
    }
}
