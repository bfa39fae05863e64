/*
 * Shows and hides an object in the scene by fading its child sprites and switching its 2D
 * colliders. At most one DOTween sequence runs at a time. Awake sets every sprite to transparent
 * and deactivates the object, so it starts hidden. Sprites and sorting groups on the World layer
 * get a sorting order derived from their vertical position. Renderers and colliders are looked up
 * lazily and cached, and that includes inactive children.
 */
using DG.Tweening;
using UnityEngine;

public class QuestObject : MonoBehaviour {
    private SpriteRenderer[] _renderers = null;
    /// <summary>
    /// Initializes the renderers on first use, so Show or Hide still work when called before Awake
    /// has run.
    /// </summary>
    private SpriteRenderer[] renderers {
        get {
            if (_renderers == null) {
                InitializeRenderers();
            }
            return _renderers;
        }
    }

    private Collider2D[] _colliders;
    private Collider2D[] colliders {
        get {
            if (_colliders == null) {
                _colliders = GetComponentsInChildren<Collider2D>(true);
            }
            return _colliders;
        }
    }

    private void Awake() {
        InitializeRenderers();

        gameObject.SetActive(false);
    }

    private void InitializeRenderers() {
        _renderers = GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < _renderers.Length; i++) {
            var renderer = _renderers[i];
            renderer.DOKill();
            renderer.SetAlpha(0.0f);

            // Only the World sorting layer gets a sorting order derived from height; other layers
            // keep their authored order.
            if (renderer.sortingLayerID == Constants.SortingLayer.World) {
                renderer.sortingOrder = Formula.GetSortingOrder(renderer.transform.position.y);
            }
        }

        var sortingGroups = GetComponentsInChildren<UnityEngine.Rendering.SortingGroup>(true);
        foreach (var group in sortingGroups) {
            if (group.sortingLayerID == Constants.SortingLayer.World) {
                group.sortingOrder = Formula.GetSortingOrder(group.transform.position.y);
            }
        }
    }

    /// <summary>
    /// Tick j fades to alpha j % 2, so odd ticks fade in and even ticks fade out. With 1 tick the
    /// sprites fade to fully visible; with 3 they go 1, 0, 1, which blinks. Colliders are enabled
    /// at the start, before any fade.
    /// </summary>
    public void Show(int ticks, float interval, System.Action callback = null) {
        gameObject.SetActive(true);

        foreach (var renderer in renderers) {
            renderer.DOKill();
            renderer.SetAlpha(0);
        }

        foreach (var c in colliders) {
            c.enabled = true;
        }

        // A running fade is killed first, so two sequences never act on the same renderers.
        if (seq != null) {
            seq.Kill();
            seq = null;
        }

        seq = DOTween.Sequence();
        for (int j = 1; j <= ticks; j++) {
            float alpha = j % 2;
            foreach (var renderer in renderers) {
                seq.Join(renderer.DOFade(alpha, interval));
            }

            seq.AppendInterval(interval);
        }
        // Clearing seq at the end marks that no fade is running.
        seq.AppendCallback(() => {
            if (callback != null) {
                callback();
            }
            seq = null;
        });
    }

    private Sequence seq;

    /// <summary>
    /// Tick j fades to alpha 1 - j % 2, so 1 tick fades from fully visible to transparent.
    /// Colliders are disabled at once, and the object is deactivated only when the sequence
    /// finishes.
    /// </summary>
    public void Hide(int ticks, float interval, System.Action callback = null) {

        foreach (var renderer in renderers) {
            renderer.DOKill();
            renderer.SetAlpha(1);
        }

        foreach (var c in colliders) {
            c.enabled = false;
        }

        if (seq != null) {
            seq.Kill();
            seq = null;
        }

        seq = DOTween.Sequence();
        for (int j = 1; j <= ticks; j++) {
            float alpha = 1 - (j % 2);
            foreach (var renderer in renderers) {
                seq.Join(renderer.DOFade(alpha, interval));
            }
            seq.AppendInterval(interval);
        }
        seq.AppendCallback(() => {
            if (callback != null) {
                callback();
            }
            gameObject.SetActive(false);
            seq = null;
        });
    }

    /// <summary>
    /// Shows the object instantly: any fade is killed, the sprites are made opaque and the
    /// colliders are enabled.
    /// </summary>
    public void Show() {
        if (seq != null) {
            seq.Kill();
            seq = null;
        }

        gameObject.SetActive(true);

        foreach (var renderer in renderers) {
            renderer.DOKill();
            renderer.SetAlpha(1);
        }

        foreach (var c in colliders) {
            c.enabled = true;
        }
    }

    public void Hide() {
        foreach (var renderer in renderers) {
            renderer.DOKill();
            renderer.SetAlpha(0);
        }

        foreach (var c in colliders) {
            c.enabled = false;
        }

        gameObject.SetActive(false);
    }

    public void UpdateSortingOrder(float positionY) {
        UpdateSortingOrder(positionY, 0);
    }

    /// <summary>
    /// Sets the same sorting order, derived from positionY plus offset, on every World-layer
    /// renderer and sorting group, regardless of where each one sits. Sorting groups are looked up
    /// again on every call.
    /// </summary>
    public void UpdateSortingOrder(float positionY, int offset) {
        for (int i = 0; i < renderers.Length; i++) {
            SpriteRenderer renderer = renderers[i];
            if (renderer.sortingLayerID == Constants.SortingLayer.World) {
                renderer.sortingOrder = Formula.GetSortingOrder(positionY) + offset;
            }
        }

        var sortingGroups = GetComponentsInChildren<UnityEngine.Rendering.SortingGroup>(true);
        foreach (var group in sortingGroups) {
            if (group.sortingLayerID == Constants.SortingLayer.World) {
                group.sortingOrder = Formula.GetSortingOrder(positionY) + offset;
            }
        }
    }
}
