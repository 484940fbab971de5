/*
 * Drives the first Animator on this object or its children: "State" 1 shows the lines number, 2
 * hides it.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]
public class BetPanelScript : MonoBehaviour {
	
	private Animator animator;

	void Awake(){
		animator = gameObject.GetComponentInChildren<Animator>();
	}
	
	public void ShowLinesNr(bool show){
		if(show)
			animator.SetInteger("State", 1);
		else
			animator.SetInteger("State", 2);
	}
	
}
