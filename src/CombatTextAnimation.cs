/*
 * Settings asset for floating combat text. Each subclass builds a DOTween sequence that styles and
 * moves a CombatTextBehaviour, and Play attaches the caller's completion callback to whatever
 * sequence comes back.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public abstract class CombatTextAnimation : ScriptableObject
{
    public float horizontalOffset;
    public float horizontalVariance;
    public float verticalOffset;
    public float verticalVariance;
    public float scrollHeight;
    public float fadeDuration;
    public float duration;
    public TMP_FontAsset font;
    public float fontSize;
    public TMP_ColorGradient color;
    public float endFontSize;
    public float characterSpacing;

    public void Play(CombatTextBehaviour instance, TweenCallback onComplete)
    {
        PlaySequence(instance).OnComplete(onComplete);
    }

    public abstract Sequence PlaySequence(CombatTextBehaviour instance);
}
