/// <summary>
/// Called by Bezier2 when the object has reached the last of its four control points.
/// </summary>
public delegate void BezierHasReachedFinalPosDelegate2();
