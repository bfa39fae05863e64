/*
 * Serializable settings for one projectile motion phase: the driver type, acceleration and speed
 * with their ranges and limits, a timeout, outro blend and stop points, and, for the Throw driver
 * only, yaw variance limits and a throw vector that defaults to forward; CreateProjectileSystem
 * reads only the first phase.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CatQuest.Projectiles
{
	[Serializable]
	public class MotionPhase
	{
		public MotionDriverType driver;
		public float acceleration;
		public float accelerationRange;
		public float speed;
		public float speedRange;
		public float minSpeed;
		public float maxSpeed;
		public float timeout;
		[ShowIf("IsThrowDriver")]
		[Tooltip("Throw Variance (Yaw) Clockwise Max")]
		public float positiveMaximum;
		[ShowIf("IsThrowDriver")]
		[Tooltip("Throw Variance (Yaw) CounterClockwise Max")]
		public float negativeMaximum;
		[ShowIf("IsThrowDriver")]
		[Tooltip("Throw Variance (Yaw) Clockwise Min")]
		public float positiveMinimum;
		[ShowIf("IsThrowDriver")]
		[Tooltip("Throw Variance (Yaw) CounterClockwise Min")]
		public float negativeMinimum;
		[BoxGroup("Outro")]
		public float blendAt;
		[BoxGroup("Outro")]
		public float stopAt;
		[Space]
		[ShowIf("IsThrowDriver")]
		[Title("Throw")]
		public Vector3 throwVector = Vector3.forward;

		/// <summary>
		/// Odin's ShowIf attributes above find this method by name, so renaming it would hide the
		/// throw fields.
		/// </summary>
		private bool IsThrowDriver() { return driver == MotionDriverType.Throw; }
	}
}
