/*
 * Roll button. A release inside it while canPressRoll is set starts one roll and disables the
 * button until CollectAnimationsFinihed re-enables it. The roll sets rollInProgress, raises
 * RollTheDiceButtonPressed, waits for the camera to centre if needed, then shows the mermaid
 * blowing the dice and turns off her glow.
 */
using UnityEngine;
using System.Collections;

public class RollTheDiceButton : GButton {

	public MermaidCntroller mMermaidCntroller;
	public HelperHand pressTheSpinHelper;
	private bool canPressRoll = true;

	void OnEnable(){
		EventManager.StartListening (EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
	}

	void OnDisable(){
		EventManager.StopListening (EventsInGame.CollectAnimationsFinihed, CollectAnimationsFinihed);
	}

	public override void OnEventPressed ()
	{
		base.OnEventPressed ();
		// The mermaid's pressed pose follows the press and is released even when the pointer
		// leaves the button.
		mMermaidCntroller.MermaidPressed (true);
	}

	public override void OnEventReleased (bool pointerInsideButtonArea)
	{
		base.OnEventReleased (pointerInsideButtonArea);
		mMermaidCntroller.MermaidPressed (false);
		if (pointerInsideButtonArea) {

			// The flag blocks a second roll until collect animations finish or the demo re-enables
			// it.
			if (canPressRoll == true) {
				pressTheSpinHelper.stopHelperHand();
				canPressRoll = false;
				StartCoroutine ("rollTheDice");
				SetButtonActive (false);
				EventManager.TriggerEvent(EventsInGame.TutorialActionCompleted);
			}
		}
	}
	
	IEnumerator rollTheDice(){
		
		BonusSceneController.Instance.rollInProgress = true;
		EventManager.TriggerEvent(EventsInGame.RollTheDiceButtonPressed);
		if (!CameraFallow.Instance.IsCameraCenteredOnTheFish ()) {
						// Waits one camera smoothing time so the fish is in view before the dice
						// appear.
						yield return new WaitForSeconds (CameraFallow.Instance.smoothTime);
				}
				mMermaidCntroller.ShowMirmaidBlowingDices ();
				mMermaidCntroller.EnableGlow (false);

	}

	private void CollectAnimationsFinihed(){
		canPressRoll = true;
		mMermaidCntroller.EnableGlow (true);
		SetButtonActive (true);
	}

	/// <summary>
	/// Re-enables rolling the same way as CollectAnimationsFinihed, without waiting for that event.
	/// </summary>
	public void EnableCanPressRollForDemo(){
		canPressRoll = true;
		mMermaidCntroller.EnableGlow (true);
		SetButtonActive (true);
	}
}
