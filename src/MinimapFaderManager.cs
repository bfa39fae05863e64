/*
 * Gathers every SpriteRenderer held by the scene's MinimapFader objects once in Awake, then shows,
 * hides or fades all of them together. A fade tweens one shared alpha toward 1 or 0, and each
 * tween update writes that alpha into a shared black color on every renderer.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using Entitas;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;

public class MinimapFaderManager : MonoBehaviour
{
    private List<SpriteRenderer> spriteRenderers;
    private float alpha = 1f;
    private Tween fadeTween;
    private Color color = Color.black;

    private void Awake()
    {
        MinimapFader[] faders = FindObjectsOfType<MinimapFader>();
        // Capacity is only an initial guess: fader count times 1.3, rounded, so 10 faders reserve
        // 13 slots. The list grows past that if the faders hold more renderers.
        spriteRenderers = new List<SpriteRenderer>(Mathf.RoundToInt(faders.Length * 1.3f));
        foreach(var fader in faders)
        {
            spriteRenderers.AddRange(fader.spriteRenderers);
        }
        // Keeps the color's alpha in step with the alpha field (1) before any fade has run.
        color.a = alpha;
    }

    [Button]
    public void EnableAll()
    {
        foreach(var sr in spriteRenderers)
        {
            sr.enabled = true;
        }
    }

    [Button]
    public void DisableAll()
    {
        foreach(var sr in spriteRenderers)
        {
            sr.enabled = false;
        }
    }

    [Button]
    public void FadeIn(Ease ease, float duration)
    {
        // Killing the running tween first stops two tweens from writing alpha at once. The new
        // fade starts from whatever alpha the old one left behind.
        fadeTween?.Kill();
        fadeTween = DOTween
            .To(() => alpha, f => alpha = f, 1f, duration)
            .OnUpdate(DOTweenUpdate)
            .SetEase(ease)
            .SetUpdate(isIndependentUpdate: true);
    }

    [Button]
    public void FadeOut(Ease ease, float duration)
    {
        fadeTween?.Kill();
        fadeTween = DOTween
            .To(() => alpha, f => alpha = f, 0f, duration)
            .OnUpdate(DOTweenUpdate)
            .SetEase(ease)
            .SetUpdate(isIndependentUpdate: true);
    }

    private void DOTweenUpdate()
    {
        color.a = alpha;
        // Renderers are disabled only at exactly zero alpha. Any positive value turns them back
        // on, so a FadeIn from 0 shows them on its first update.
        bool enabled = alpha > 0f;
        foreach(var sr in spriteRenderers)
        {
            sr.color = color;
            sr.enabled = enabled;
        }
    }
}
