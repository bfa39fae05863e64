/*
 * Sets an icon and a TextMeshPro label. Some overloads also fade alpha up to 1 or animate a change
 * of value. A null sprite disables the icon instead of showing an empty image.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class IconTextViewController : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private TextMeshProUGUI text;

    public void Set(Sprite sprite, string text)
    {
        // A zero-duration fade brings the icon to full alpha together with the new sprite.
        SetIcon(sprite, 0f);
        SetText(text);
    }

    public void SetIcon(Sprite sprite)
    {
        if(sprite == null)
        {
            icon.enabled = false;
            return;
        }

        icon.enabled = true;
        icon.sprite = sprite;
    }

	public void SetIcon(Sprite sprite, float duration)
	{
        if(sprite == null)
        {
            icon.enabled = false;
            return;
        }

        icon.enabled = true;
		icon.sprite = sprite;
        // Changing the sprite alone keeps the Image's current alpha, so this tweens it up to 1.
        icon.DOFade(1f, duration);
	}

    public void SetText(string text)
    {
        this.text.text = text;
    }

    public void SetTextColor(Color color)
    {
        this.text.color = color;
    }

    public void SetText<T>(T value)
    {
        text.text = value.ToString();
    }

    public void SetText(string text, float duration)
    {
        this.text.text = text;
        this.text.DOFade(1f, duration);
    }

    /// <summary>
    /// With a duration of 0.4, the label waits 0.8 seconds. For the next 0.4 seconds it grows to
    /// 1.5 times its size, blends from fromColor toward toColor and types out the new value, all at
    /// once. It then shrinks back to normal size in 0.2 seconds, for 1.4 seconds in all.
    /// </summary>
    public void SetTextAnimated<T>(T value, float duration, Color fromColor, Color toColor)
    {
        text.color = fromColor;

        Sequence sequence = DOTween.Sequence();

        sequence.AppendInterval(duration * 2f);
        sequence.Append(text.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), duration).SetEase(Ease.InOutExpo));
        sequence.Join(text.DOBlendableColor(toColor, duration));
        sequence.Join(text.DOText(value.ToString(), duration));
        sequence.Append(text.transform.DOScale(new Vector3(1f, 1f, 1f), duration * 0.5f).SetEase(Ease.Linear));

        sequence.Play();
    }
}
