/*
 * Moves this object along a random-midpoint Bezier to a point 14 units up and 8 back in Z, growing
 * its scale from 0.1 to 1 over duration, and destroys the whole object two seconds after it
 * arrives.
 */
using UnityEngine;

public class JellyFishPoisonedFishBezier : MonoBehaviour
{
	private Bezier2 bezierScript;
	
	private Vector3[] bezierPoints;
	private GamesClasses.Interpoler scaleInterp;
	
	public void StartMoving(float duration){

		Vector3 target = new Vector3 (transform.position.x, transform.position.y+14, transform.position.z-8);
		bezierScript = gameObject.AddComponent<Bezier2>();
		bezierPoints = CommonMethods.GetRandomMidpointsArray3 (transform.position, target, 2, 1, 0f, 0f);
		bezierScript.SetControlPoints(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);
		bezierScript.fBezierHasReacheFinalPos += OnBezierFinished;
		bezierScript.runingTime = duration;
		// Update applies a scale only once this interpolator exists, so scaling starts with
		// StartMoving.
		scaleInterp = new GamesClasses.Interpoler (0.1f, 1f, duration);
	}
	
	private void OnBezierFinished()
	{
		Invoke ("DestoryThis", 2f);
	}

	private void DestoryThis(){
		Destroy (gameObject);
	}

	void Update(){
		if (scaleInterp != null) {
						float scale = scaleInterp.getCurentValue (Time.deltaTime);
						transform.localScale = new Vector3 (scale, scale, scale);
				}
	}
}
