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
        // Chained curves share their end points, so n curves take 3n + 1 points; extra points are
        // dropped.
        curveCount = (controlPoints.Length - 1) / 3;
        interp = new GamesClasses.Interpoler(0, 1, runingTime);
    }

    void Update()
    {
        float t = interp.getCurentValue(Time.deltaTime);
        // Chooses the curve from t and the time along it; with 7 points, curveCount is 2 and the
        // first half of t reads points 0 to 3, the second half points 3 to 6.
        int r = Math.Min((int)(curveCount * t), curveCount - 1);
        float curveT = curveCount * t - r;
        r *= 3;

        Vector3 interpolationPos = CalculateCubicBezierPoint(curveT, controlPoints[r], controlPoints[r + 1], controlPoints[r + 2], controlPoints[r + 3]);
        transform.position = interpolationPos;

        // t reaches 1 only at the end; the script then stops, so the callback fires once.
        if((int)t ==1)
        {
            enabled = false;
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
