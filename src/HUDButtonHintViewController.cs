/*
 * Shows a button hint made of an icon, a label on the icon and a label beside it. Show and Hide
 * fade the whole hint through the alpha of its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class HUDButtonHintViewController : MonoBehaviour
{
    [SerializeField] private Image iconImage;
    [SerializeField] private LayoutGroup iconLayoutGroup;
    [SerializeField] private TextMeshProUGUI iconText;
    [SerializeField] private TextMeshProUGUI sideText;
    [SerializeField] private CanvasGroup canvasGroup;

    public void Show(float fadeInDuration)
    {
        canvasGroup.DOFade(1.0f, fadeInDuration);
    }

    /// <summary>
    /// Despite the parameter's name, this is the length of the fade down to zero.
    /// </summary>
    public void Hide(float fadeInDuration)
    {
        canvasGroup.DOFade(0.0f, fadeInDuration);
    }

    public void SetDisplayData(Sprite icon, string iconText, string sideText)
    {
        iconImage.sprite = icon;
        this.iconText.text = iconText;
        this.sideText.text = sideText;
    }

    /// <summary>
    /// The argument order is top, bottom, right, left, so callers must pass right before left,
    /// unlike the order in which the fields are set.
    /// </summary>
    public void SetIconPadding(int top, int bottom, int right, int left)
    {
        iconLayoutGroup.padding.top = top;
        iconLayoutGroup.padding.bottom = bottom;
        iconLayoutGroup.padding.left = left;
        iconLayoutGroup.padding.right = right;
    }
}
