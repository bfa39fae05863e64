/*
 * Serializable firing pattern of type Direct, Spread or Cone; Odin hides the projectile count for
 * Direct and shows the cone angle only for Cone.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class ProjectileFiringPattern
{
	public enum PatternType
	{
		Direct, Spread, Cone
	}

	public PatternType type;

	[HideIf("IsDirect")]
	public int numberOfProjectiles;

	[ShowIf("IsCone")]
	public float coneAngle;

	private bool IsDirect() { return type == PatternType.Direct; }
	private bool IsSpread() { return type == PatternType.Spread; }
	private bool IsCone() { return type == PatternType.Cone; }
}
