/*
 * Asset that holds the ordered motion phases of a projectile; creation reads the first phase, so
 * it needs at least one.
 */
using CatQuest.Projectiles;
using UnityEngine;

namespace CatQuest.Data
{
	[CreateAssetMenu(menuName = "CatQuest/Data/Projectiles/Projectile Motion", fileName = "Assets/CQ2/Data/Projectiles/Motion/NewProjectileMotionData")]
	public class ProjectileMotionData : ScriptableObject
	{
		public MotionPhase[] motionPhases;
	}
}
