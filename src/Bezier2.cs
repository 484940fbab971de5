/*
 * Moves the object along one cubic Bézier curve from four control points, which are given through
 * SetControlPoints. An interpolator created in Start drives t for runingTime seconds. Once t
 * reaches 1, the object stops and the callback fires once. SetControlPoints clears the stop flag,
 * and ResetBezier starts the timing again.
 */
using UnityEngine;

public class Bezier2 : MonoBehaviour
{
    private Vector3[] controlPoints; //Control points for the curve
    public float runingTime; //for how much seconds will the animation run 
    public BezierHasReachedFinalPosDelegate2 fBezierHasReacheFinalPos;

    GamesClasses.Interpoler interp;
    private bool hasReachedFinalPos;

    public void SetControlPoints(params Vector3[] contrpoints)
    {
        controlPoints = contrpoints;
        // Clearing the flag lets Update move the object again after an earlier run finished.
        hasReachedFinalPos = false;
    }

    public Vector3[] GetcontrolPoints()
    {
        return controlPoints;
    }

    void Start()
    {
        interp = new GamesClasses.Interpoler(0f, 1f, runingTime);
    }

    void Update()
    {
        if (hasReachedFinalPos == false)
        {
            float t = interp.getCurentValue(Time.deltaTime);
            Vector3 interpolationPos = CalculateCubicBezierPoint(t, controlPoints[0], controlPoints[1], controlPoints[2], controlPoints[3]);
            transform.position = interpolationPos; 

            // The cast gives 1 only once t has reached 1. The flag then stops further updates, so
            // the callback is not repeated.
            if ((int)t == 1)
            {
              hasReachedFinalPos =true; 
              fBezierHasReacheFinalPos();
            }
        }
    }

    public void ResetBezier()
    {
        // This only restarts the timing. If the previous run already ended, SetControlPoints must
        // also be called, or Update stays idle.
        interp = new GamesClasses.Interpoler(0, 1, runingTime);
    }
    /// <summary>
    /// Calculates position based on 4 points and Bezier discipline.
    /// </summary>
    Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        // These are Bernstein weights. At t = 0.5 they are 1/8, 3/8, 3/8 and 1/8, so the two inner
        // points pull the result most.
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * p0; //first term 
        p += 3 * uu * t * p1; //second term
        p += 3 * u * tt * p2; //third term
        p += ttt * p3; //fourth term

        return p;
    }
}
