/*
 * A pooled sprite that plays animation clips and can follow a game entity's position each frame.
 * The pool hooks switch the Animation and this component on when the object is taken and off when
 * it is returned. PlayAnimation queues a one-shot callback that fires when the clip raises its end
 * event.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;
using Gardaro.Core;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class WorldUIEmojiViewController : PoolableMonoBehaviour
{
	[SerializeField] private SpriteRenderer emoji;
	[SerializeField] private Animation animation;

	private GameEntity trackedEntity;
	private Relay OnAnimationEnd = new Relay();

	void Update()
	{
		if (trackedEntity != null)
		{
			transform.position = trackedEntity.position.value;
		}
	}

	protected internal override void OnCreateInstance()
	{
		animation.Stop();
		animation.enabled = false;
		// Turning the component off stops Update, so a pooled instance follows nothing.
		enabled = false;
	}

	protected internal override void OnGetInstance()
	{
		animation.enabled = true;
		animation.Stop();
		enabled = true;
	}

	protected internal override void OnReturnInstance()
	{
		OnAnimationEnd.RemoveAll(true, true);
		animation.Stop();
		animation.enabled = false;
		// Clearing the tracked entity keeps a reused instance from jumping to an entity from its
		// last use.
		trackedEntity = null;
		enabled = false;
	}

	public void PlayAnimation(AnimationClip animationClip, Action onComplete)
	{
		// AddOnce fires the callback at most once, on the next clip-end event.
		OnAnimationEnd.AddOnce(onComplete, false);
		// The clip is registered under its own name so that Play can find it by that name.
		animation.AddClip(animationClip, animationClip.name);
		animation.Play(animationClip.name);
	}

	public void PlayAnimationLoop(AnimationClip animationClip)
	{
		animation.AddClip(animationClip, animationClip.name);
		animation.Play(animationClip.name);
	}

	public void TrackGameEntity(GameEntity entity)
	{
		trackedEntity = entity;
	}

	public void StopAnimation()
	{
		// Removing the listeners first means a stopped clip never runs a pending onComplete.
		OnAnimationEnd.RemoveAll(true, true);
		animation.Stop();
	}


	#region "Animation Listener"
	/// <summary>
	/// Called by name from an animation event inside the clip.
	/// </summary>
	void AnimationEvent_OnAnimationEnd()
	{
		OnAnimationEnd.Dispatch();
	}

	#endregion "Animation Listener"
}
