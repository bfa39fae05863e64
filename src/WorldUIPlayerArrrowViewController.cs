/*
 * A pooled arrow marking one player. Initialize picks the sprite by player id, Execute moves the
 * arrow onto the player's view, and FadeIn and FadeOut tween its alpha.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Gardaro.Core;

public class WorldUIPlayerArrrowViewController : PoolableMonoBehaviour
{
	[SerializeField] private Image image;
	[SerializeField] private Sprite player1;
	[SerializeField] private Sprite player2;

	private GameEntity e;

	protected internal override void OnCreateInstance()
	{
	}

	protected internal override void OnGetInstance()
	{
	}

	protected internal override void OnReturnInstance()
	{
	}

	public void Initialize(GameEntity e)
	{
		this.e = e;

		// Only ids 0 and 1 set a sprite; any other id keeps the previous one.
		if (e.playerId.value == 0)
		{
			image.sprite = player1;
		}

		if (e.playerId.value == 1)
		{
			image.sprite = player2;
		}
	}

	public void TearDown()
	{
		e = null;
	}

	public void Execute()
	{
		transform.position = e.view.transform.position;
	}

	public void FadeIn()
	{
		// A fully opaque arrow is left alone. Otherwise it restarts from alpha 0, so the fade
		// always takes the full 0.3 s.
		if (image.color.a < 1f)
		{
			image.DOKill(false);
			var c = image.color;
			c.a = 0f;
			image.color = c;

			// SetUpdate(true) runs the fade on unscaled time, so it still plays while the game is
			// paused.
			image.DOFade(1f, 0.3f).SetUpdate(true);
		}
	}

	public void FadeOut()
	{
		if (image.color.a > 0f)
		{
			image.DOKill(false);
			image.DOFade(0f, 0.3f).SetUpdate(true);
		}
	}
}
