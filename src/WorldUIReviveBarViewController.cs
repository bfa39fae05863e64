/*
 * A pooled revive-progress bar that follows a downed entity. Initialize subscribes to its
 * revive-count events, and the bar fills as the count rises. TearDown removes it at once if the
 * entity was killed, or after a delayed fade otherwise.
 */
using DG.Tweening;
using UnityEngine;
using Gardaro.Core;
using Com.LuisPedroFonseca.ProCamera2D;

public class WorldUIReviveBarViewController : PoolableMonoBehaviour, IReviveCountListener, IReviveCountRemovedListener
{
	[SerializeField] private float leftOffset;
	[SerializeField] private float rightOffset;
	[SerializeField] private GameObject container;
	[SerializeField] private ProgressBar progressBar;
	[SerializeField] private CanvasGroup canvasGroup;
	[SerializeField] private float fadeOutDuration;
	[SerializeField] private float fadeOutDelay;

	private GameEntity e;

	protected internal override void OnCreateInstance()
	{
	}

	protected internal override void OnGetInstance()
	{
		// A reused bar may have faded out or filled, so its progress and alpha are reset.
		progressBar.SetProgress(0f, false);
		canvasGroup.alpha = 1f;
	}

	protected internal override void OnReturnInstance()
	{
	}

	public void Initialize(GameEntity e)
	{
		this.e = e;

		e.AddReviveCountListener(this);
		e.AddReviveCountRemovedListener(this);
	}

	public void TearDown()
	{
		if (e.isKilled)
		{
			CleanUp();
		}
		else
		{
			// Killing any running fade first prevents two completion callbacks from both running
			// CleanUp.
			canvasGroup.DOKill(false);
			canvasGroup.DOFade(0f, fadeOutDuration)
			.SetDelay(fadeOutDelay)
			.OnComplete(()=>
			{
				CleanUp();
			});
		}
	}

	public void Execute()
	{
		Vector2 facing = e.facing.value;
		// When horizontal facing is near zero, the last remembered direction decides the side, so
		// the bar does not flip when the entity stops.
		bool facingRight = Mathf.Approximately(facing.x, 0f) ? e.wasFacingRight : facing.x > 0f;
		container.transform.SetLocalX(facingRight
			? rightOffset
			: leftOffset);
		transform.position = e.view.transform.position;
	}

	public void OnReviveCount(GameEntity entity, int value)
	{
		// For a required count of 10, a count of 3 gives 0.3.
		var normalized = Mathf.Clamp01((float)value / Contexts.sharedInstance.config.gameConfig.value.reviveCountRequired);
		progressBar.SetProgress(normalized, true);
	}

	void IReviveCountRemovedListener.OnReviveCountRemoved(GameEntity entity)
	{
		// Only a completed revive fills the bar; removal for any other reason leaves the bar where
		// it is.
		if (entity.isRevived)
		{
			progressBar.SetProgress(1f, true);
		}
	}

	private void CleanUp()
	{
		// Unsubscribing before Destroy keeps a recycled bar from receiving this entity's events.
		e.RemoveReviveCountListener(this, true);
		e.RemoveReviveCountRemovedListener(this, true);
		e = null;
		Destroy();
	}
}
