/*
 * Applies a ChestSkinData's top and bottom sprites to two SpriteRenderers whenever the skin
 * changes.
 */
using UnityEngine;

public class SkinnedChest : Skin<CatQuest.Data.ChestSkinData> {
    public SpriteRenderer top;
    public SpriteRenderer bottom;

    protected override void OnSkinChanged() {
        top.sprite = skinData.top;
        bottom.sprite = skinData.bottom;
    }
}
