using System;

/// <summary>
/// One player's row of the server's Highscores table, also sent as the body of the leaderboard API
/// calls. The weekly score is spelled wealyScore, as the table's column is.
/// </summary>
[Serializable]
public class Highscore
{
	public string id;
	public string username;
	public int dailyScore;
	public int wealyScore;
	public int allTimeScore;
}
