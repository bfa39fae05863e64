/*
 * Fades a group of sunray sprites together by tweening one shared alpha value and writing it to
 * every collected SpriteRenderer on each tween update.
 */
using CatQuest.Data;
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class SunrayFader : MonoBehaviour
{
    [SerializeField] Transform[] sunrayContainers;
    List<SpriteRenderer> sunrays = new List<SpriteRenderer>();

    float alpha = 1;

    void Awake()
    {
        sunrays.Clear();
        foreach (Transform t in sunrayContainers)
        {
            // Passing true includes inactive children, so rays that are disabled at Awake still
            // fade.
            sunrays.AddRange(t.GetComponentsInChildren<SpriteRenderer>(true));
        }
    }

    [Button]
    public void FadeIn(Ease ease, float duration)
    {
        // SetUpdate(true) runs the tween on unscaled time, so it keeps going while timeScale is
        // zero. Starting from the current alpha lets an interrupted fade continue from its present
        // value.
        DOTween.To(() => alpha, f => alpha = f, 1, duration)
            .OnUpdate(DOTweenUpdate)
            .SetEase(ease)
            .SetUpdate(true);
    }

    [Button]
    public void FadeOut(Ease ease, float duration)
    {
        DOTween.To(() => alpha, f => alpha = f, 0, duration)
            .OnUpdate(DOTweenUpdate)
            .SetEase(ease)
            .SetUpdate(true);
    }

    void DOTweenUpdate()
    {
        foreach (SpriteRenderer s in sunrays)
        {
            s.SetAlpha(alpha);
        }
    }
}
