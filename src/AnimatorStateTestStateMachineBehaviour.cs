/*
 * Logs when the animator state this behaviour is attached to is entered and exited. The update
 * callback is left empty.
 */
using UnityEngine;

public class AnimatorStateTestStateMachineBehaviour : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		Debug.Log("StateEnter");
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		Debug.Log("StateExit");
	}
}
