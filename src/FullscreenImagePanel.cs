/*
 * Shows a sprite in an Image that stays hidden until Show is called. Show enables the image,
 * stretches it to the top and bottom of its parent, and tweens its scale. Initialize, TearDown and
 * Hide all disable it, and Hide also stops the scale tween but leaves the reached scale as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;

public class FullscreenImagePanel : MonoBehaviour
{
    [SerializeField] private Image image;
    public CanvasGroup canvasGroup;

    public void Initialize()
    {
        image.enabled = false;
    }

    public void TearDown()
    {
        image.enabled = false;
    }

    public void SetData(Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void Show(float scale, float duration, Ease ease)
    {
        image.enabled = true;
        AdjustImageToFit();
        image.rectTransform.DOKill();
        image.rectTransform.DOScale(scale, duration).SetEase(ease);
    }

    public void Hide()
    {
        image.enabled = false;
        image.rectTransform.DOKill();
    }

    public void SetTopAndBottom(float inset)
    {
        // offsetMax is negated, so a positive inset moves the top edge down: an inset of 20 leaves
        // 20 units free at both the top and the bottom.
        image.rectTransform.offsetMin = new Vector2(image.rectTransform.offsetMin.x, inset);
        image.rectTransform.offsetMax = new Vector2(image.rectTransform.offsetMax.x, -inset);
    }

    /// <summary>
    /// The Odin Button attribute lets this be run from the Inspector as well.
    /// </summary>
    [Button]
    private void AdjustImageToFit()
    {
        image.rectTransform.anchorMax = new Vector2(0.5f, 1.0f);
        SetTopAndBottom(0f);
    }
}
