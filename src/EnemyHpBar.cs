/*
 * Lays out a canvas health bar over a world position and animates its fill. Awake caches the rect
 * transforms that the other methods use, so it must run before them; UpdateBar then sizes the
 * foreground and midground from a value/max ratio.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;

public class EnemyHpBar : PoolableMonoBehaviour
{
	[SerializeField] protected Image backgroundBar;
	[SerializeField] protected Image foregroundBar;
	[SerializeField] protected Image midgroundBar;
	[SerializeField] protected Image icon;

	private RectTransform rectTransform;
	private RectTransform iconRectTransform;
	private Vector3 cachedIconScale;

	private readonly float widthToSizeRatio = 0.6f;
	private readonly float baseScale = 1.75f;

	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		iconRectTransform = icon.rectTransform;
		cachedIconScale = iconRectTransform.localScale;

		// This needs a Canvas on the same object and an existing ProCamera2D.Instance at Awake.
		Canvas canvas = GetComponent<Canvas>();
		canvas.worldCamera = ProCamera2D.Instance.GameCamera;
	}

	public void UpdatePosition(Vector3 position, float yDisplacement)
	{
		var c = Contexts.sharedInstance.gUI.gUIBase.value;

		Vector3 p = c.WorldToCanvasPoint(position);
		p.y += yDisplacement;
		rectTransform.position = p;
	}

	public void UpdateSize(float size)
	{
		// For size 2 the width is 0.6 × 2 = 1.2, and the height is fixed at 0.08.
		rectTransform.sizeDelta = new Vector2(widthToSizeRatio * size, 0.08f);
		transform.localScale = new Vector3(baseScale, baseScale, 1f);
	}

	public void UpdateBar(int value, int max, bool animated = true)
	{
		// For example, 30 of 120 gives 0.25, a quarter of the rect width. A value above max clamps
		// to a full bar.
		var ratio = Mathf.Clamp01((float)value / (float)max);
		var to = new Vector2(ratio * rectTransform.rect.width, rectTransform.rect.height);

		if (animated)
		{
			foregroundBar.rectTransform.DOSizeDelta(to, 0.2f, false);
			// The 0.4 s delay makes the midground trail the foreground, so it briefly still shows
			// the old width.
			midgroundBar.rectTransform.DOSizeDelta(to, 0.2f, false).SetDelay(0.4f);
		}
		else
		{
			foregroundBar.rectTransform.sizeDelta = to;
			midgroundBar.rectTransform.sizeDelta = to;
		}
	}

	public void ShowIcon(bool show)
	{
		icon.gameObject.SetActive(show);
		if (show)
		{
			// Resetting the scale before restarting the additive yoyo keeps repeated calls from
			// stacking the 0.2 offset.
			iconRectTransform.localScale = cachedIconScale;
			iconRectTransform.DOKill(false);
			iconRectTransform.DOBlendableScaleBy(new Vector3(0.2f, 0.2f, 0f), 0.25f)
			.SetLoops(-1, LoopType.Yoyo);
		}
	}
}
