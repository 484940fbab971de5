/*
 * Resets the animator's AnimState integer to 0 whenever an attached state exits.
 */
using UnityEngine;

public class WinsSymbolBehaviour : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetInteger("AnimState", 0);
	}
}
