/*
 * Skin that shows the skin data's projectile sprite whenever the skin changes.
 */
using UnityEngine;
using CatQuest.Data;

public class SkinnedProjectile_Basic : Skin<ProjectileSkinData_Basic>
{
	public SpriteRenderer spriteRenderer;

	protected override void OnSkinChanged()
	{
		spriteRenderer.sprite = skinData.projectile;
	}
}
