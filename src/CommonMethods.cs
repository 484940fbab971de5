using UnityEngine;

/// <summary>
/// Helpers shared by the scripts that fly objects along Bezier curves.
/// </summary>
public static class CommonMethods
{
	/// <summary>
	/// Control points from start to end: start, then midpointsNo points spaced evenly on the straight
	/// line between them, each moved by a random offset of up to rangeX, rangeY and rangeZ either way
	/// on its axis, then end. For example 2 mid-points give 4 points (one cubic curve) and 5 give 7
	/// (two curves sharing point 3, which lies halfway).
	/// </summary>
	public static Vector3[] GetRandomMidpointsArray3(Vector3 start, Vector3 end, int midpointsNo, float rangeX, float rangeY, float rangeZ)
	{
		Vector3[] points = new Vector3[midpointsNo + 2];
		points[0] = start;
		for (int i = 1; i <= midpointsNo; i++)
		{
			Vector3 onLine = Vector3.Lerp(start, end, (float)i / (midpointsNo + 1));
			points[i] = onLine + new Vector3(Random.Range(-rangeX, rangeX), Random.Range(-rangeY, rangeY), Random.Range(-rangeZ, rangeZ));
		}
		points[midpointsNo + 1] = end;
		return points;
	}

	/// <summary>
	/// The same points with whole-unit offset ranges.
	/// </summary>
	public static Vector3[] GetRandomMidpointsArray(Vector3 start, Vector3 end, int midpointsNo, int rangeX, int rangeY, int rangeZ)
	{
		return GetRandomMidpointsArray3(start, end, midpointsNo, rangeX, rangeY, rangeZ);
	}
}
