using DG.Tweening;
using UnityEngine;

/// <summary>
/// Arrows at the edges of the inventory map, one for each direction the camera can still pan
/// toward.
/// </summary>
public class InventoryMinimapArrows : MonoBehaviour
{
	[SerializeField] private CanvasGroup canvasGroup;
	[SerializeField] private GameObject upArrow;
	[SerializeField] private GameObject downArrow;
	[SerializeField] private GameObject leftArrow;
	[SerializeField] private GameObject rightArrow;

	/// <summary>
	/// A zero or negative duration applies the end state at once.
	/// </summary>
	public void Show(float t)
	{
		Fade(1f, t);
	}

	public void Hide(float t)
	{
		Fade(0f, t);
	}

	public void UpdateVisibleArrows(bool up, bool down, bool left, bool right)
	{
		upArrow.SetActive(up);
		downArrow.SetActive(down);
		leftArrow.SetActive(left);
		rightArrow.SetActive(right);
	}

	private void Fade(float alpha, float t)
	{
		canvasGroup.DOKill();
		if (t <= 0)
		{
			canvasGroup.alpha = alpha;
		}
		else
		{
			// Unscaled time, since the inventory pauses the game.
			canvasGroup.DOFade(alpha, t).SetUpdate(true);
		}
	}
}
