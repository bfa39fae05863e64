/*
 * Per-projectile copy of a phase's driver, acceleration and speed settings, taken from the first
 * phase at creation.
 */
using CatQuest.Projectiles;
using Entitas;
using UnityEngine;

[Game]
public class ProjectileMotionPhaseComponent : IComponent
{
	public MotionDriverType driverType;
	public float acceleration;
	public float accelerationRange;
	public float speed;
	public float speedRange;
	public float minSpeed;
	public float maxSpeed;
}
