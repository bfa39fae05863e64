/*
 * Base for inventory panels that fade a CanvasGroup in and out and switch their Canvas on and off
 * around the fade. Show enables the canvas before fading in, Hide disables it only once alpha
 * reaches zero, and subclasses hook in through the virtual OnBeforeShow, OnBeforeHide and
 * OnAfterHide steps.
 */
using DG.Tweening;
using UnityEngine;

public class InventorySubViewController : MonoBehaviour
{
	#region Fields
	[SerializeField]
	protected Canvas		canvas;

	[SerializeField]
	protected CanvasGroup 	canvasGroup;

	#endregion

	#region Methods
	public void Show(float t)
	{
		BeforeShow();

        this.canvasGroup.DOKill();

        if (t <= 0)
        {
            this.canvasGroup.alpha = 1;
        }
        else
		    this.canvasGroup.DOFade(1, t).SetUpdate(true);
	}

	public void Hide(float t)
	{
		BeforeHide();

        this.canvasGroup.DOKill();

		// A zero or negative duration sets alpha at once and calls AfterHide directly, because no
		// tween will complete to call it.
		if (t <= 0)
		{
			this.canvasGroup.alpha = 0;
			AfterHide();
		}
		else
	        this.canvasGroup.DOFade(0, t).SetUpdate(true).OnComplete(AfterHide);
	}

	private void BeforeShow()
	{
		this.canvas.enabled = true;

		OnBeforeShow();
	}

	private void BeforeHide()
	{
		OnBeforeHide();
	}

	private void AfterHide()
	{
		this.canvas.enabled = false;

		OnAfterHide();
	}

	protected virtual void OnBeforeShow() { }

	protected virtual void OnBeforeHide() { }

	protected virtual void OnAfterHide() { }
	#endregion
}
