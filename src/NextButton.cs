/*
 * Shows the next paytable page on a release inside; releases outside skip the base handling too.
 */
using UnityEngine;

public class NextButton : GButton {
	
	
	public override void OnEventReleased( bool pointerInsideButtonArea )
	{
		if(pointerInsideButtonArea){
		    base.OnEventReleased( pointerInsideButtonArea );
		    Singleton<PytablePanel>.Instance.ShowNextPaytablePage();
		}
	}
}
