/*
 * Applies an experience-collectible skin, which must be a SkinData_CollectibleExp: the exp and
 * shadow sprites go to their renderers, and each sparkle renderer gets the one sparkle sprite.
 */
using UnityEngine;
using CatQuest.Data;

public class SkinnedCollectibleExp : MonoBehaviour
{
	public SpriteRenderer exp;
	public SpriteRenderer shadow;
	public SpriteRenderer[] sparkles;

	public SkinnedCollectibleExp()
	{
	}

	public void SetSkin(SkinData skinData)
	{
		SkinData_CollectibleExp skin = skinData as SkinData_CollectibleExp;

		exp.sprite = skin.exp;
		shadow.sprite = skin.shadow;
		foreach (var spriteRenderer in sparkles)
		{
			spriteRenderer.sprite = skin.exp_sparkle;
		}
	}
}
