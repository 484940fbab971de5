/*
 * Moves this object from startPos to endPos. After delayTime, it drives a 0-to-1 Interpoler and
 * lerps the position by its value each frame; on reaching 1, it stops its coroutines and calls
 * fHasReacheFinalPos once.
 */
using UnityEngine;
using System.Collections;

public delegate void HasReachedFinalPosDelegate();

public class SendObjectAtPositiopn : MonoBehaviour {

	#region Class events
	public HasReachedFinalPosDelegate fHasReacheFinalPos;
	#endregion

	#region Private variables
	private Vector3 startPos;
	private Vector3 endPos;
	private float delayTime;
	private GamesClasses.Interpoler interp;
	private bool hasReachedFinalPos = false;
	#endregion
	
	
	public void StartMovment(Vector3 startPos, Vector3 endPos, float runingTime, float delayTime){
		this.startPos = startPos;
		this.endPos = endPos;
		this.delayTime = delayTime;
		// The delay counts toward the total running time: runingTime 2 with delayTime 0.5 leaves
		// 1.5 seconds of motion.
		interp = new GamesClasses.Interpoler(0, 1, runingTime - delayTime);
		hasReachedFinalPos = false;
		StartCoroutine("UpdateObj");
	}
	
	IEnumerator UpdateObj(){
		transform.position = startPos;
		yield return new WaitForSeconds(delayTime);
		while (true) {
			if(!hasReachedFinalPos){
				float val = interp.getCurentValue(Time.deltaTime);
				Vector3 v = Vector3.Lerp(startPos, endPos, val);
				transform.position = v;
				// The cast truncates, so this holds only when the interpolator returns exactly its
				// end value 1.
				if((int) val == 1){
					hasReachedFinalPos = true;
					// Also ends this coroutine, so the loop does not run again after the callback.
					StopAllCoroutines();
					if(fHasReacheFinalPos != null)
						fHasReacheFinalPos();
				}
			}
			yield return null;
		}
	}
}
