/*
 * Shows a sprite and a label together, with plain setters, fade-in variants that tween alpha to 1
 * with DOTween, and an animated text change. The running sequence from the animated change is kept
 * so that EndAnimation can end it early. A null sprite hides the icon rather than clearing it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IconText : MonoBehaviour
{
	[SerializeField]
	private Image icon;

	[SerializeField]
	private TextMeshProUGUI text;

	private Sequence currentSequence;

	public void Set(Sprite sprite, string text)
	{
		// A zero-length fade, so the icon is set to full alpha rather than faded in.
		SetIcon(sprite, 0f);
		SetText(text);
	}

	public void SetIcon(Sprite sprite)
	{
		if (sprite == null)
		{
			icon.enabled = false;
			return;
		}
		icon.enabled = true;
		icon.sprite = sprite;
	}

	public void SetIcon(Sprite sprite, float duration)
	{
		if (sprite == null)
		{
			icon.enabled = false;
			return;
		}
		icon.enabled = true;
		icon.sprite = sprite;
		icon.DOFade(1f, duration);
	}

	public void SetText(string text)
	{
		this.text.text = text;
	}

	public void SetTextColor(Color color)
	{
		text.color = color;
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

	public void SetTextAnimated<T>(T value, float duration, Color fromColor, Color toColor)
	{
		currentSequence = UIUtils.AnimateText(ref text, value, duration, duration, fromColor, toColor, delegate
		{
			currentSequence = null;
		});
	}

	public void EndAnimation()
	{
		if (currentSequence != null)
		{
			// Kill(true) completes the sequence before killing it, so the text ends on its final
			// animated state instead of stopping midway.
			currentSequence.Kill(true);
		}
	}
}
