/*
 * A pooled circle drawn under a reviving entity. Initialize grows it from zero scale (set when
 * taken from the pool) and plays an in or out clip depending on the friendly-revive flag. Execute
 * switches the clip when that flag changes, spins the circle while the flag holds and follows the
 * target. TearDown shrinks it and then destroys it.
 */
using DG.Tweening;
using UnityEngine;
using Gardaro.Core;

[RequireComponent(typeof(Animation))]
public class WorldUIReviveCircleViewController : PoolableMonoBehaviour
{
	[SerializeField] private Animation animation;
	[SerializeField] private AnimationClip reviveCircleIn;
	[SerializeField] private AnimationClip reviveCircleOut;
	[SerializeField] private float rotationSpeed;
	[SerializeField] private float expansionDuration;
	[SerializeField] private Ease expansionEasing;
	[SerializeField] private float contractionDuration;
	[SerializeField] private Ease contractionEasing;

	/// <summary>
	/// Holds the flag value last acted on, so a clip is replayed only when the flag changes.
	/// </summary>
	private bool inEffect;
	private GameEntity target;

	protected internal override void OnCreateInstance()
	{
		animation.Stop();
		animation.enabled = false;
	}

	protected internal override void OnGetInstance()
	{
		animation.enabled = true;
		animation.Stop();
		// Starting at zero scale lets the DOScale in Initialize visibly grow the circle to 1.
		transform.localScale = Vector3.zero;
	}

	protected internal override void OnReturnInstance()
	{
		animation.Stop();
		animation.enabled = false;
	}

	public void Initialize(GameEntity entity)
	{
		target = entity;
		var position = entity.position.value;

		inEffect = Contexts.sharedInstance.gameState.isFriendlyReviveEffect;

		if (inEffect)
		{
			animation.AddClip(reviveCircleIn, reviveCircleIn.name);
			animation.Play(reviveCircleIn.name);
		}
		else
		{
			animation.AddClip(reviveCircleOut, reviveCircleOut.name);
			animation.Play(reviveCircleOut.name);
		}
		
		transform.position = position;

		// The tween grows the circle from its current scale, zero on a fresh take, to 1 over
		// expansionDuration with the chosen easing.
		var expansionTween = transform.DOScale(1f, expansionDuration)
		.SetEase(expansionEasing);
	}

	public void TearDown()
	{
		var contractionTween = transform.DOScale(0f, contractionDuration)
		.SetEase(contractionEasing)
		.OnComplete(()=>
		{
			// Destroy runs only after the contraction has finished, so the circle stays visible
			// while it shrinks.
			Destroy();
		});
	}

	public void Execute()
	{
		if (inEffect != Contexts.sharedInstance.gameState.isFriendlyReviveEffect)
		{
			inEffect = Contexts.sharedInstance.gameState.isFriendlyReviveEffect;

			if (inEffect)
			{
				animation.AddClip(reviveCircleIn, reviveCircleIn.name);
				animation.Play(reviveCircleIn.name);
			}
			else
			{
				animation.AddClip(reviveCircleOut, reviveCircleOut.name);
				animation.Play(reviveCircleOut.name);
			}
		}

		if (inEffect)
		{
			// rotationSpeed is in degrees per second; at 90 and a 0.016 s frame, the circle turns
			// 1.44°.
			transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
		}

		// Position is taken from the entity's position component, not from a view transform.
		transform.position = target.position.value;
	}
}
