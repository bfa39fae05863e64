/*
 * Skin asset for a basic projectile: its sprite, the hit and attack effects and sounds, and the
 * trail start and end colours that the view controller applies to the trail it shows only for
 * player-owned projectiles.
 */
using System;
using CatQuest.Projectiles;
using UnityEngine;
using UnityEngine.Serialization;

namespace CatQuest.Data
{
	[Serializable]
	[CreateAssetMenu(menuName = "CatQuest/Data/Projectiles/Projectile Skin (Basic)", fileName = "Assets/CQ2/Data/Projectiles/Skins/NewProjectileSkinData")]
	public class ProjectileSkinData_Basic : SkinData
	{
		public Sprite projectile;
		public VFXData vfxOnHit;
		public SoundData sfxOnHit;
		public VFXData vfxOnAttack;
		public SoundData sfxOnAttack;

		public Color playerTrailColor = Color.white;
		[FormerlySerializedAs("playerTrailColor")]
		public Color playerTrailEndColor = Color.white;
	}
}
