/*
 * World point a projectile aims at; it sets the initial firing direction.
 */
using Entitas;
using UnityEngine;

[Game]
public class ProjectileTargetPositionComponent : IComponent
{
	public Vector3 value;
}
