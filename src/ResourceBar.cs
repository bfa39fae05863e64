/*
 * Draws a value against a maximum by resizing a foreground image to a fraction of the background's
 * width, with an optional number label.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ResourceBar : MonoBehaviour
{
    [SerializeField]
    protected Image backgroundBar;
    [SerializeField]
    protected Image foregroundBar;

    [SerializeField]
    protected TextMeshProUGUI foregroundText;

    public void UpdateBar(int value, int max, bool animated=true)
    {
        // A value of 30 out of a max of 120 gives 0.25, so on a 200-wide background the foreground
        // becomes 50 wide. Results are clamped to 0 to 1.
        float progress = Mathf.Clamp01((float)value / max);
        var rect = backgroundBar.rectTransform.rect;

        var desiredSize = new Vector2(progress * rect.width, rect.height);
        if (animated)
            foregroundBar.rectTransform.DOSizeDelta(desiredSize, 0.2f);
        else
            foregroundBar.rectTransform.sizeDelta = desiredSize;
        UpdateBarText(value.ToString());
    }

    public void UpdateBarText(string value)
    {
        if (null == foregroundText)
        {
            return;
        }

        foregroundText.text = value;

    }

    public void ChangeBar(Sprite sprite)
    {
        foregroundBar.sprite = sprite;
    }
}
