/*
 * Changes only a UI graphic's alpha, and matches an image's pivot to its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GraphicExtensions
{
    public static void SetAlpha(this Graphic graphic, float alpha)
    {
        Color newColor = graphic.color;
        newColor.a = alpha;
        graphic.color = newColor;
    }

    public static void SetPivot(this UnityEngine.UI.Image image)
    {
        // Converts the sprite's pixel pivot to the 0 to 1 range: pivot (32, 16) on a 64 by 64
        // sprite gives (0.5, 0.25).
        image.rectTransform.pivot = image.sprite.pivot / image.sprite.rect.size;
    }
}
