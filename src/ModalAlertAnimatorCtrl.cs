/*
 * A modal panel with no show or close effect; disabling it only deactivates its object.
 */
using UnityEngine;

public class ModalAlertAnimatorCtrl : MonoBehaviour,IModalPannel {

	void IModalPannel.ShowPannel ()
	{
		
	}

	void IModalPannel.ClosePannel (){
		
	}
	void IModalPannel.DisablePannel ()
	{
		gameObject.SetActive (false);
	}
}
