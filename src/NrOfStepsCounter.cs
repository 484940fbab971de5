/*
 * Shows a countdown of remaining steps on a TextMeshPro and drives its Animator: State 1 shows it,
 * State 2 hides it, and each step replays the step animation.
 */
using UnityEngine;

public class NrOfStepsCounter : MonoBehaviour {

	TMPro.TextMeshPro nrOfStepsLeft;
	int nrOfSteps;
	Animator animator;
	int stateParamHash;
	int stateStepsCounterStepHash;
	
	void Awake () {
		nrOfStepsLeft = GetComponent<TMPro.TextMeshPro>();
		animator = gameObject.GetComponentInChildren<Animator>();
		#region paramHashConvert
		stateParamHash = Animator.StringToHash("State");
		stateStepsCounterStepHash = Animator.StringToHash("StepsCounterStep");
		#endregion paramHashConvert
	}
	
	public void ShowStepsCounter(int nrOfSteps) {
		this.nrOfSteps = nrOfSteps;
		nrOfStepsLeft.text = string.Empty + nrOfSteps; 
		animator.SetInteger (stateParamHash, 1);
	}
	
	public void HideStepsCounter() {
		animator.SetInteger (stateParamHash, 2);
	}
	
	
	public void TakeOneStep () {
			animator.Play( stateStepsCounterStepHash );
		
			nrOfSteps --;
			// The count keeps falling below zero, but the text stops at 0; for example, after
			// showing 1, two steps leave "0".
			if(nrOfSteps >= 0) {	
			nrOfStepsLeft.text = string.Empty + nrOfSteps; 		
		} 
	}
}
