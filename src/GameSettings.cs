/// <summary>
/// Settings read by the pop-up and leaderboard buttons before they play their click sound.
/// </summary>
public static class GameSettings
{
	/// <summary>
	/// True while the game is not muted, so the click sounds follow the same mute setting as every
	/// other sound (SoundManager.MUTE).
	/// </summary>
	public static bool isSoundEnable
	{
		get
		{
			return !SoundManager.MUTE;
		}
	}
}
