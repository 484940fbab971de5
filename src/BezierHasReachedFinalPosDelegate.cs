/// <summary>
/// Called by Bezier when the object has reached the last control point.
/// </summary>
public delegate void BezierHasReachedFinalPosDelegate();
