/*
 * Resets the animator's State integer to 0 whenever an attached state exits.
 */
using UnityEngine;

public class CoctaiGirlBehaviour : StateMachineBehaviour
{
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetInteger("State", 0);
	}
}
