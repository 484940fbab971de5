using System;
using UnityEngine;

/// <summary>
/// Moves the object along chained cubic curves over runingTime seconds, calling the delegate when
/// finished.
/// </summary>
public class Bezier : MonoBehaviour
{
    public Vector3[] controlPoints; //Control points for the curve
    public float runingTime; //for how much seconds will the animation run 
    public BezierHasReachedFinalPosDelegate fBezierHasReacheFinalPos;

    private int curveCount;
    GamesClasses.Interpoler interp;

    void Start()
    {
        // Groups of three points; a point count that is not a multiple of three drops the extra
        // points.
        curveCount = controlPoints.Length / 3;
        interp = new GamesClasses.Interpoler(0, 1, runingTime);
    }

    void Update()
    {
        float t = interp.getCurentValue(Time.deltaTime);
        // Chooses a segment start from t; with 7 points, curveCount is 2 and r goes from 0 to 1,
        // which reads points r to r+3.
        int r = (int)Math.Round((curveCount - 1) * t);

        Vector3 interpolationPos = CalculateCubicBezierPoint(t, controlPoints[r], controlPoints[r + 1], controlPoints[r + 2], controlPoints[r + 3]);
        transform.position = interpolationPos;

        // t reaches 1 only at the end, and the callback keeps firing each frame afterward because
        // nothing stops it.
        if((int)t ==1)
        {
            fBezierHasReacheFinalPos();
        }
    }

    /// <summary>
    /// Calculates position based on 4 points and Bezier discipline.
    /// </summary>
    Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        // Standard cubic Bezier: weights (1-t)^3, 3(1-t)^2 t, 3(1-t)t^2 and t^3 always add up to
        // 1.
        Vector3 p = uuu * p0; //first term 
        p += 3 * uu * t * p1; //second term
        p += 3 * u * tt * p2; //third term
        p += ttt * p3; //fourth term

        return p;
    }
}
