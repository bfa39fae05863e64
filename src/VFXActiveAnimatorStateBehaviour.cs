/*
 * Raises relays when the animator enters and leaves the state this behaviour sits on, so
 * components such as VFX can react to the state ending.
 */
using UnityEngine;
using Sigtrap.Relays;

public class VFXActiveAnimatorStateBehaviour : StateMachineBehaviour
{
	public Relay  StateEnter = new Relay();
	public Relay  StateExit = new Relay();

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		StateEnter.Dispatch();
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		StateExit.Dispatch();
	}
}
