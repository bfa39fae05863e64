/*
 * Base for canvas-backed views that fade in and out over 0.25 seconds through a CanvasGroup,
 * keeping a shown flag and giving subclasses OnShow and OnHide hooks that run before each
 * transition starts.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class BaseViewController : MonoBehaviour {
    [SerializeField]
    protected Canvas canvas;
    [SerializeField]
    protected CanvasGroup canvasGroup;

    bool isShown;

    #region Template methods.

    protected virtual void OnShow () {
    }

    protected virtual void OnHide () {
    }

    #endregion

    public bool IsShown () {
        return isShown;
    }

    public void Show (Action done = null) {
        OnShow ();
        isShown = true;
        canvas.enabled = true;
        // Killing the running fade also drops its OnComplete, so a pending Hide cannot disable the
        // canvas after this Show.
        canvasGroup.DOKill ();

        canvasGroup.DOFade (1.0F, 0.25F).OnComplete (() => {
            if (done != null) {
                done ();
            }
        });
    }

    public void Hide (Action done = null) {
        OnHide ();
        isShown = false;
        canvasGroup.DOKill ();

        canvasGroup.DOFade (0, 0.25F).OnComplete (() => {
            canvas.enabled = false;
            if (done != null) {
                done ();
            }
        });
    }
}
