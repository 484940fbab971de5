/// <summary>
/// Holds one reel's state, a slow-down interpolator and 20 symbol offsets.
/// </summary>
public class ReelData
{
    public ReelState reelState;

    public IGInterpolatorArray interpSlowDown = new IGInterpolatorArray();

    public float[] symbolOffset = new float[20];

}
