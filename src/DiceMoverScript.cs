/*
 * Flies this object from startPos to endPos along a cubic Bezier with random midpoints while
 * scaling it from 0.1 to 1 over the same duration, then removes the Bezier2 and this component.
 */
using UnityEngine;

public class DiceMoverScript : MonoBehaviour
{
	private Bezier2 bezierScript;
	private Vector3[] bezierPoints;
	private GamesClasses.Interpoler scaleInterp;

	public void StartMoving(Vector3 startPos, Vector3 endPos, float duration)
	{
		bezierScript = gameObject.AddComponent<Bezier2>();
		bezierPoints = CommonMethods.GetRandomMidpointsArray3 (startPos, endPos, 2, 0f, 0.5f, 0.5f);
		bezierScript.SetControlPoints(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);
		bezierScript.fBezierHasReacheFinalPos += OnBezierFinished;
		bezierScript.runingTime = duration;
		scaleInterp = new GamesClasses.Interpoler (0.1f, 1f, duration);
	}

	private void OnBezierFinished()
	{
		Destroy(GetComponent<Bezier2>());
		Destroy(this);
	}

	void Update(){
		// Nothing scales before StartMoving creates the interpolator.
		if (scaleInterp != null) {
			float scale = scaleInterp.getCurentValue (Time.deltaTime);
			transform.localScale = new Vector3 (scale, scale, scale);
		}
	}
}
