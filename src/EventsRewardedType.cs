/// <summary>
/// What the last experience reward came from (ExperienceManager.mCurrentEventRewardedType);
/// ExperienceBootleScale lets starfish fall for every kind but a spin win.
/// </summary>
public enum EventsRewardedType
{
	SpinYesWin,
	// A spin that won nothing still earns experience.
	SpinNoWin
}
