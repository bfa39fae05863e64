/*
 * Pooled projectile visual with a sprite, a skin and container transforms; when taken from the
 * pool it only resets the projectile transform's scale to one, and its other hooks do nothing.
 */
using Gardaro.Core;
using UnityEngine;
using UnityEngine.Rendering;
using Entitas;

[Game]
public class ProjectileViewTrail : PoolableMonoBehaviour
{
	public SortingGroup sortingGroup;
	public Transform containerTransform;
	public Transform projectileTransform;
	public SpriteRenderer spriteRenderer;
	public SkinnedProjectile_Basic skin;

	public Vector3 velocity;

	public void Initialize()
	{

	}

	protected internal override void OnCreateInstance()
	{

	}

	protected internal override void OnGetInstance()
	{
		projectileTransform.localScale = Vector3.one;
	}

	protected internal override void OnReturnInstance()
	{

	}
}
