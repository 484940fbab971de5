using GamesClasses;

/// <summary>
/// One tween segment of an IGInterpolatorArray: goes from start to end over duration seconds,
/// advanced by the time steps given to Update.
/// </summary>
public class IGInterpolator
{
	/// <summary>
	/// Even speed from start to end; what the symbol zoom effects use.
	/// </summary>
	public const byte LINEAR = 0;

	/// <summary>
	/// Fast at first, slowing evenly to a stop at the end, like a wheel braked by friction; the wheel
	/// of fortune passes it as 2.
	/// </summary>
	public const byte EASE_OUT = 2;

	public bool isRunning;
	public float duration;
	public float end;
	public float currValue;

	/// <summary>
	/// Time the last Update went past the end of the segment, so the next segment can use it.
	/// </summary>
	public float lastFrameOverlapTime;

	private float start;
	private byte type = LINEAR;
	private float timeSpent;

	public void SetType(byte type)
	{
		this.type = type;
	}

	public void SetInterpolationDomain(float start, float end)
	{
		this.start = start;
		this.end = end;
	}

	public void SetDuration(float duration)
	{
		this.duration = duration;
	}

	public void Start()
	{
		timeSpent = 0f;
		lastFrameOverlapTime = 0f;
		currValue = start;
		isRunning = true;
	}

	/// <summary>
	/// Stops at the end value once the time spent reaches the duration, keeping the time beyond it in
	/// lastFrameOverlapTime.
	/// </summary>
	public void Update(float deltaTime)
	{
		if (!isRunning)
			return;
		timeSpent += deltaTime;
		if (timeSpent >= duration)
		{
			lastFrameOverlapTime = timeSpent - duration;
			timeSpent = duration;
			isRunning = false;
		}
		currValue = GetValueAt(timeSpent);
	}

	/// <summary>
	/// Value at the given time from the segment's start; exactly the end value from the duration on.
	/// </summary>
	public float GetValueAt(float time)
	{
		if (type == EASE_OUT)
		{
			// The eased share of the way, turned back into the time a linear tween needs to get as
			// far.
			float progress = new Interpoler(0f, 1f, duration).getCurentValue(time);
			time = (1f - (1f - progress) * (1f - progress)) * duration;
		}
		return new Interpoler(start, end, duration).getCurentValue(time);
	}
}
