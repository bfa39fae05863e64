/*
 * Changes only a sprite renderer's alpha, keeping its red, green and blue.
 */
using UnityEngine;

public static class SpriteRendererExtensions
{
    public static void SetAlpha(this SpriteRenderer renderer, float alpha)
    {
        Color newColor = renderer.color;
        newColor.a = alpha;
        renderer.color = newColor;
    }
}
