/*
 * Keeps a stack of tint colours for a set of sprite renderers, and the top of the stack is the
 * colour the renderers rest on. ApplyTint pushes a tint and RemoveTint takes one out. Flash, Pulse
 * and StopPulse layer DOTween effects over the top colour and reset to it before or after
 * tweening.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpriteRendererTinter : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[]        renderers;

    /// <summary>
    /// An ordered tint stack in which the last item is the current base colour and each colour
    /// appears at most once.
    /// </summary>
    private List<Color>             tints = new List<Color>(4);

    private void Start()
    {
        // Seeds the stack with black, so later calls have an entry to read after Start.
        ApplyTint(Color.black);
    }

    public void Flash(Color tint, float duration = 0.15f)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            var sr = renderers[i];
            sr.DOKill();
            // Starting from the base colour, the tween runs to the flash colour and back, since
            // two yoyo loops make one out-and-back trip. It then snaps to whatever is on top of
            // the stack at that moment.
            sr.color = tints[tints.Count - 1];

            sr.DOColor(tint, duration)
                .SetLoops(2, LoopType.Yoyo)
                .OnComplete(() => sr.color = tints[tints.Count - 1]);
        }
    }

    public void Pulse(Color tint, float duration = 2f)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            var sr = renderers[i];
            sr.color = tints[tints.Count - 1];
            sr.DOKill();
            // The tween loops without end (-1) in yoyo until StopPulse or another tint call kills
            // it.
            sr.DOBlendableColor(tint, duration)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.InExpo);
        }
    }

    public void StopPulse()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            var sr = renderers[i];
            sr.DOKill();
            sr.color = tints[tints.Count - 1];
        }
    }
    
    public void ApplyTint(Color tint, float duration = 0f, Ease ease = Ease.Linear)
    {
        // A colour already in the stack is moved to the top rather than added twice. For example,
        // [black, red] becomes [red, black] when black is applied.
        int index = tints.IndexOf(tint);
        if (index >= 0)
        {
            tints.RemoveAt(index);
        }

        tints.Add(tint);

        for (int i = 0; i < renderers.Length; i++)
        {
            var sr = renderers[i];
            sr.DOKill();

            if (duration > 0)
            {
                // On completion the renderer snaps to the current top, which may no longer be this
                // tint if another tint was applied during the fade.
                sr.DOBlendableColor(tint, duration)
                    .SetEase(ease)
                    .OnComplete(() => sr.color = tints[tints.Count - 1]);
            }
            else
            {
                sr.color = tints[tints.Count - 1];
            }
            
        }
    }

    public void RemoveTint(Color tint, float duration = 0f, Ease ease = Ease.Linear)
    {
        // The last remaining entry is never removed, so the stack cannot empty. With [black],
        // removing black leaves [black] and the renderers return to it.
        if (tints.Count > 1)
        {
            int index = tints.IndexOf(tint);
            if (index >= 0)
            {
                tints.RemoveAt(index);
            }
        }
        
        for (int i = 0; i < renderers.Length; i++)
        {
            var sr = renderers[i];
            sr.DOKill();
            if (duration > 0)
            {
                var fadeTo = tints[tints.Count - 1];
                sr.DOBlendableColor(fadeTo, duration)
                    .SetEase(ease)
                    .OnComplete(() => sr.color = tints[tints.Count-1]);
            }
            else
            {
                sr.color = tints[tints.Count-1];
            }
        }
    }

    public void Reset()
    {
        tints.Clear();
        // Clearing first and then applying black leaves exactly [black].
        ApplyTint(Color.black);
    }
}
