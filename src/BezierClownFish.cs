/*
 * Moves the object along a chain of random cubic Bézier curves, each run over a random duration,
 * and mirrors it to face its direction of travel. When a curve ends, its last control point
 * becomes the next curve's first, so the path stays continuous.
 */
using UnityEngine;
using GamesClasses;
using System;

public class BezierClownFish : MonoBehaviour {

	public Vector3 startValue;

	public float minRangeX;
	public float maxRangeX;
	public float minRangeY;
	public float maxRangeY;
	public float minRangeZ;
	public float maxRangeZ;

	public float minRangeRunningTime;
	public float maxRangeRunningTime;
	private int curveCount;
	private float runningTime;
	
	private Interpoler interp;
	Vector3[] controlPoints;

    private void Start()
    {
		controlPoints = new Vector3[4];
		controlPoints[0] = startValue;
		for(int i = 1; i < controlPoints.Length; i++)
		{
			controlPoints[i] = new Vector3(UnityEngine.Random.Range(minRangeX,maxRangeX), UnityEngine.Random.Range(minRangeY,maxRangeY), UnityEngine.Random.Range(minRangeZ, maxRangeZ));
		}
		// Four control points give 4/3 = 1 curve, so Update's segment index is round(0 * t) = 0
		// and all four points form one segment.
		curveCount = controlPoints.Length/3;
		runningTime = UnityEngine.Random.Range(minRangeRunningTime, maxRangeRunningTime);
		interp = new Interpoler(0.0f, 1.0f, runningTime);
    }

    // Update is called once per frame
    void Update () 
    {
        float currValue = interp.getCurentValue(Time.deltaTime);
		int i = (int)Math.Round((curveCount - 1) * currValue);

		Vector3 point = CalculateCubicBezierPoint(currValue, controlPoints[i], controlPoints[i + 1], controlPoints[i + 2], controlPoints[i + 3]);
		// A negative x difference means the new point lies to the right, giving scale x = 1;
		// moving left or straight gives -1.
		if((this.transform.position - point).x < 0)
		{
			this.transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			this.transform.localScale = new Vector3(-1, 1, 1);
		}
		this.transform.position = point;

		if((int) currValue == 1)
		{
			ResetBezier();
		}
    }

	void ResetBezier()
	{
		// This interpolator uses the duration drawn at the previous reset or in Start; the value
		// drawn next applies to the curve after this one.
		interp = new Interpoler(0.0f, 1.0f, runningTime);
		runningTime = UnityEngine.Random.Range(minRangeRunningTime, maxRangeRunningTime);
		controlPoints[0] = controlPoints[controlPoints.Length - 1];
		for(int i = 1; i < controlPoints.Length; i++)
		{
			controlPoints[i] = new Vector3(UnityEngine.Random.Range(minRangeX,maxRangeX), UnityEngine.Random.Range(minRangeY,maxRangeY), UnityEngine.Random.Range(minRangeZ,maxRangeZ));
		}
	}

	/// <summary>
	/// Cubic Bernstein form: t = 0 returns p0 and t = 1 returns p3.
	/// </summary>
	Vector3 CalculateCubicBezierPoint( float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float u = 1 - t;
		float tt = t * t;
		float uu = u * u;
		float uuu = uu * u;
		float ttt = tt * t;

		Vector3 p = uuu * p0; 
		p += 3 * uu * t * p1; 
		p += 3 * u * tt * p2; 
		p += ttt * p3; 

		return p;
	}
}
