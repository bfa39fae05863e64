/*
 * A pooled visual effect that plays an animator, can restyle itself for the environment and can be
 * bound to a game entity. The pool creates, gets and returns instances. The VFX system also calls
 * Initialize, which links the entity and hooks Destroy to the exit of the animator's active state.
 */
using System.Collections.Generic;
using UnityEngine;
using Gardaro.Core;

public class VFX : PoolableMonoBehaviour
{
	public Animator		animator;
	public UnityEngine.Rendering.SortingGroup	sortingGroup;
	public GameObject[]	rotateToCamera;
	
	
	GameEntity			entity;
	
	
	[SerializeField]
	public SpellAnimationEventHandler				animationEventHandler;
	[SerializeField]
	public List<SpellAreaTrigger>		spellAreaTriggerList;
	
	[SerializeField]
	public Collider2D				spellCollider;
	
	[HideInInspector]
	public VFXActiveAnimatorStateBehaviour		stateBehaviour;
	
	
	public SkinnedVFX				skinnedVFX;

	/// <summary>
	/// True only between Initialize and return, marking that the Destroy listener was added and
	/// must be removed.
	/// </summary>
	private bool		usedByVFXSystem;

	public void Initialize(GameEntity e)
	{
		entity = e;
		entity.vFX.view = this;
		
		usedByVFXSystem = true;
		// This must follow OnGetInstance, which clears usedByVFXSystem. Called before it, the
		// listener would stay attached after the instance is returned.
		this.stateBehaviour.StateExit.AddListener(Destroy);
	}

	protected internal override void OnCreateInstance()
	{
		this.animator.enabled = false;
		// Cached once per instance. GetBehaviour returns the first matching behaviour on the
		// animator's controller.
		this.stateBehaviour = this.animator.GetBehaviour<VFXActiveAnimatorStateBehaviour>();

		for (int i = 0; i < this.rotateToCamera.Length; i++)
		{
			// Camera-facing parts are aligned to the camera's rotation only at creation, not on
			// each reuse.
			this.rotateToCamera[i].transform.eulerAngles = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.transform.localEulerAngles;
		}
	}

	protected internal override void OnGetInstance()
	{
		this.animator.enabled = true;
		this.usedByVFXSystem = false;

		if(this.skinnedVFX != null)
		{
			this.skinnedVFX.UpdateSkin();
		}
	}

	protected internal override void OnReturnInstance()
	{
		this.animator.enabled = false;

		// Only instances set up through Initialize added the listener, so only they remove it.
		if (this.usedByVFXSystem)
		{
			this.stateBehaviour.StateExit.RemoveListener(Destroy);
		}

		this.usedByVFXSystem = false;
	}
}
