/*
 * Pooled visual for a projectile: a sprite, a shadow and a trail under a sorting group.
 * OnCreateInstance caches the sprite's scale and disables the trail. OnGetInstance resets the
 * scales and starts an endless yoyo tween that pulses the sprite between that scale and
 * animationScale times it. Initialize clears and enables the trail, and OnReturnInstance stops the
 * tween and clears the trail.
 */
using Gardaro.Core;
using UnityEngine;
using UnityEngine.Rendering;
using Entitas;
using DG.Tweening;

[Game]
public class ProjectileView : PoolableMonoBehaviour
{
	public SortingGroup sortingGroup;
	public Transform containerTransform;
	public Transform projectileAndTrailTransform;
	public Transform shadowTransform;
	public SpriteRenderer projectile;
	public TrailRenderer trailRenderer;
	public SkinnedProjectile_Basic skin;

	[SerializeField]
	private Ease ease = Ease.InOutSine;
	[SerializeField]
	private float animationScale;
	[SerializeField]
	private float animationDuration;

	/// <summary>
	/// Restored on each reuse so the pulse always starts from the original scale and not from a
	/// mid-tween value.
	/// </summary>
	private Vector3 cachedProjectileScale;
	
	public void Initialize()
	{
		trailRenderer.Clear();
		trailRenderer.enabled = true;
	}

	protected internal override void OnCreateInstance()
	{
		trailRenderer.Clear();
		trailRenderer.enabled = false;

		cachedProjectileScale = projectile.transform.localScale;
	}

	protected internal override void OnGetInstance()
	{
		projectileAndTrailTransform.localScale = Vector3.one;
		shadowTransform.localScale = Vector3.one;

		projectile.transform.localScale = cachedProjectileScale;
		// Kills any tween left from an earlier use so pulses don't stack.
		projectile.transform.DOKill();
		projectile.transform.DOScale(animationScale * cachedProjectileScale, animationDuration).SetEase(ease).SetLoops(-1, LoopType.Yoyo);
	}

	protected internal override void OnReturnInstance()
	{
		trailRenderer.Clear();
		trailRenderer.enabled = false;

		projectile.transform.DOKill();
	}
}
