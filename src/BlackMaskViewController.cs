/*
 * Drives a mask image's alpha. Show snaps it to fadeInAlpha, FadeIn tweens from 0 to fadeInAlpha,
 * FadeInFull tweens from 0 to opaque, and FadeOut tweens to 0. onComplete fires after FadeIn and
 * FadeOut, but not after FadeInFull.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;

public class BlackMaskViewController : MonoBehaviour {
    [Required]
    public Image image;
    [SerializeField]
    public float fadeInAlpha;
    [SerializeField]
    public float fadeInDuration;

    System.Action onComplete;

    public void Show() {
        SetAlpha(fadeInAlpha);
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    public void FadeIn() {
        gameObject.SetActive(true);

        // Killing running tweens first stops an earlier fade from finishing later and firing
        // onComplete again.
        image.DOKill();
        SetAlpha(0f);
        image.DOFade(fadeInAlpha, fadeInDuration).OnComplete(FadeInComplete);
    }

    public void FadeInFull() {
        gameObject.SetActive(true);

        image.DOKill();
        SetAlpha(0f);
        image.DOFade(1, fadeInDuration);
    }

    public void FadeOut() {
        // FadeOut neither kills earlier tweens nor deactivates the object, so it stays active at
        // zero alpha.
        image.DOFade(0f, fadeInDuration).OnComplete(FadeInComplete);
    }

    public void FadeInComplete() {
        if (onComplete != null) onComplete();
    }

    /// <summary>
    /// Callbacks stay subscribed until removed, so one callback runs after every later FadeIn or
    /// FadeOut.
    /// </summary>
    public void AddFadeInCompleteCallback(System.Action callback) {
        onComplete += callback;
    }

    public void RemoveFadeInCompleteCallback(System.Action callback) {
        onComplete -= callback;
    }

    void SetAlpha(float alpha) {
        Color c = image.color;
        c.a = alpha;
        image.color = c;
    }
}
