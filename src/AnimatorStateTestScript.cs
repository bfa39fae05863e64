/*
 * Odin inspector buttons for driving an Animator by hand: play a named state on layer 0, toggle
 * keeping controller state on disable, and disable or enable the animator or the whole game
 * object.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class AnimatorStateTestScript : MonoBehaviour
{
	public Animator animator;

	[Button]
	void SetState(string stateName)
	{
		int stateHash = Animator.StringToHash(stateName);
		// A name with no matching state on layer 0 does nothing.
		if (animator.HasState(0, stateHash))
		{
			animator.Play(stateHash, 0);
		}
	}

	[Button]
	void Attack()
	{
		SetState("Attack");
	}

	[Button]
	void ToggleKeepAnimatorState()
	{
		animator.keepAnimatorControllerStateOnDisable = !animator.keepAnimatorControllerStateOnDisable;
	}

	[Button]
	void Disable()
	{
		animator.enabled = false;
	}

	[Button]
	void Enable()
	{
		animator.enabled = true;
	}

	[Button]
	void DisableGameObject()
	{
		gameObject.SetActive(false);
	}

	[Button]
	void EnableGameObject()
	{
		gameObject.SetActive(true);
	}
}
