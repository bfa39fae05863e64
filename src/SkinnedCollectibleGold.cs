/*
 * Applies a gold-collectible skin, which must be a SkinData_CollectibleGold: the gold and shadow
 * sprites go to their renderers, and each sparkle renderer gets the one sparkle sprite.
 */
using UnityEngine;
using CatQuest.Data;

public class SkinnedCollectibleGold : MonoBehaviour
{
	public SpriteRenderer gold;
	public SpriteRenderer shadow;
	public SpriteRenderer[] sparkles;

	public SkinnedCollectibleGold()
	{
	}

	public void SetSkin(SkinData skinData)
	{
		SkinData_CollectibleGold skin = skinData as SkinData_CollectibleGold;

		gold.sprite = skin.gold;
		shadow.sprite = skin.shadow;
		foreach (var spriteRenderer in sparkles)
		{
			spriteRenderer.sprite = skin.gold_sparkle;
		}
	}
}
