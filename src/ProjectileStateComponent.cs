/*
 * Mutable flight state of a projectile; arrivedAtTarget becoming true starts its removal in
 * DestroyProjectileSystem.
 */
using Entitas;
using UnityEngine;
using CatQuest.Projectiles;

[Game]
public class ProjectileStateComponent : IComponent
{
	public int currentMotionPhaseIndex;
	public Vector3 launchPosition;
	public Vector3 currentPosition;
	public Vector3 targetPosition;
	public Vector3 throwVector;
	public MotionPhase currentPhase;
	public MotionPhase nextPhase;
	public float distanceTravelled;
	public float timeAlive;
	public bool arrivedAtTarget;
}
