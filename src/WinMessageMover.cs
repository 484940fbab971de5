/*
 * Sends an object from one point to another along a Bezier2 curve with random midpoints while
 * growing its scale from 0.1 to 1 over the same duration. Update drives the scale only after
 * StartMoving has created the interpolator.
 */
using GamesClasses;
using UnityEngine;

public class WinMessageMover : MonoBehaviour {

    Bezier2 bezierScript;
    Vector3[] bezierPoints;
    Interpoler scaleInterp;

    public void StartMoving(Vector3 startPos, Vector3 endPos, float duration)
    {
        bezierScript = gameObject.AddComponent<Bezier2>();
        bezierPoints = CommonMethods.GetRandomMidpointsArray3(startPos, endPos, 2, 0, 0.5f, 0);
        bezierScript.SetControlPoints(bezierPoints[0], bezierPoints[1], bezierPoints[2], bezierPoints[3]);

        bezierScript.fBezierHasReacheFinalPos = OnBezierFinished;
        bezierScript.runingTime = duration;
        scaleInterp = new Interpoler(0.1f, 1, duration);
    }

    void OnBezierFinished()
    {
        
    }

    void Update()
    {
        // No scaling is applied until StartMoving has set the interpolator.
        if (scaleInterp != null)
        {
            float val = scaleInterp.getCurentValue(Time.deltaTime);
            transform.localScale = new Vector3(val, val, val);
        }
    }
}
