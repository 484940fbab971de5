/*
 * Fetches the leaderboard prize tables, the times winners were last set for the daily, weekly and
 * all-time boards, the server clock and the player's highscore in one POST, sending the player's
 * score as the body. The reply fills static fields, so the static countdown methods can be called
 * without holding this component. Those countdowns compare the last-run times with a local clock
 * shifted by the measured server-to-local offset. startGetStartupServerData must run first,
 * because the forced refresh event does nothing until a client is stored.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Unity3dAzure.AppServices;
using ServiceResponse = Unity3dAzure.AppServices.IRestResponse<GerLeadearboardPrizesAndPlayerStats.StartupServerData>;

public class GerLeadearboardPrizesAndPlayerStats : MonoBehaviour
{
	/// <summary>
	/// Absolute gap between the server and local clocks, in whole seconds; its sign is kept in
	/// serverTimeGraterThanLocal. It is zero until a reply arrives, so before then the clock is not
	/// shifted.
	/// </summary>
	private static TimeSpan serverToLoacalDif;

	private static bool serverTimeGraterThanLocal = false;

	private StartupServerData startupServerData;

	/// <summary>
	/// Last time each board's winners were set, in server time. They are static so the static
	/// countdowns can read them. They stay DateTime.MinValue until the first successful reply,
	/// which makes every countdown return zero.
	/// </summary>
	private static DateTime LasRunSetDailyWinners;

	private static DateTime LasRunSetWeeklyWinners;

	private static DateTime LasRunSetAllTimeWinners;

	private DateTime ServerTime;

	private MobileServiceClient mMobileServiceClient;

	/// <summary>
	/// Set by the first reply of any kind, errors included, and read by the countdown coroutine
	/// before it forces a refresh.
	/// </summary>
	private static bool playerStatsReceived;

	[SerializeField]
	private LeadearboardTable leadearboardTable;

	[Serializable]
	public class ServerDate
	{
		public int year;

		public int month;

		public int day;

		public int hour;

		public int minute;

		public int second;
	}

	/// <summary>
	/// Shape of the API reply. The three prize arrays go to RewardsValue and highscore goes to the
	/// leaderboard table.
	/// </summary>
	[Serializable]
	public class StartupServerData
	{
		public int[] DailyPrizes;

		public int[] AllTimePrizes;

		public int[] WeeklyPrizes;

		public ServerDate LasRunSetDailyWinners;

		public ServerDate LasRunSetWeeklyWinners;

		public ServerDate LasRunSetAllTimeWinners;

		public ServerDate ServerTime;

		public Highscore highscore;
	}

	public static bool GetPlayerStatsReceived()
	{
		return GerLeadearboardPrizesAndPlayerStats.playerStatsReceived;
	}

	private void OnEnable()
	{
		EventManager.StartListening(EventsInGame.ForceGetAchivmentsAndPlayerStats, new UnityEngine.Events.UnityAction(this.forceGetAchivmentsAndPlayerStats));
	}

	private void OnDisable()
	{
		EventManager.StopListening(EventsInGame.ForceGetAchivmentsAndPlayerStats, new UnityEngine.Events.UnityAction(this.forceGetAchivmentsAndPlayerStats));
	}

	/// <summary>
	/// Stores the client for later forced refreshes and sends the first request; the reply is
	/// handled by onQueryGetLeadearboardPrizesAndPlayerStats.
	/// </summary>
	public void startGetStartupServerData(MobileServiceClient mobileServiceClient)
	{
		this.mMobileServiceClient = mobileServiceClient;
		List<RequestParameters> parameters = new List<RequestParameters>();
		Highscore sendingData = ServerSesionManager.InserScore();
		StartCoroutine(this.mMobileServiceClient.InvokeApi<StartupServerData, Highscore>("GetLeadearboardPrizesAndPlayerStats", parameters, Method.POST, sendingData, onQueryGetLeadearboardPrizesAndPlayerStats));
	}

	/// <summary>
	/// Event handler that repeats the startup request. It does nothing until
	/// startGetStartupServerData has stored a client.
	/// </summary>
	public void forceGetAchivmentsAndPlayerStats()
	{
		if (this.mMobileServiceClient != null)
		{
			List<RequestParameters> parameters = new List<RequestParameters>();
			Highscore sendingData = ServerSesionManager.InserScore();
			StartCoroutine(this.mMobileServiceClient.InvokeApi<StartupServerData, Highscore>("GetLeadearboardPrizesAndPlayerStats", parameters, Method.POST, sendingData, onQueryGetLeadearboardPrizesAndPlayerStats));
		}
	}

	private void onQueryGetLeadearboardPrizesAndPlayerStats(ServiceResponse response)
	{
		// Set before the error check, so a failed call also counts as received.
		GerLeadearboardPrizesAndPlayerStats.playerStatsReceived = true;
		if (!response.IsError)
		{
			GerLeadearboardPrizesAndPlayerStats.LasRunSetDailyWinners = this.ServerDateToDate(response.Data.LasRunSetDailyWinners);
			GerLeadearboardPrizesAndPlayerStats.LasRunSetWeeklyWinners = this.ServerDateToDate(response.Data.LasRunSetWeeklyWinners);
			GerLeadearboardPrizesAndPlayerStats.LasRunSetAllTimeWinners = this.ServerDateToDate(response.Data.LasRunSetAllTimeWinners);
			this.ServerTime = this.ServerDateToDate(response.Data.ServerTime);
			RewardsValue.DailyPrizes = response.Data.DailyPrizes;
			RewardsValue.WeeklyPrizes = response.Data.WeeklyPrizes;
			RewardsValue.AllTimePrizes = response.Data.AllTimePrizes;
			// Local time truncated to whole seconds, built the same way as in
			// getCurentSystemTimeUTC so that the offset lines up.
			DateTime dateTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
			// Example: server 12:00:10 and local 12:00:00 give a 10 second gap, and the flag below
			// becomes true, so later local readings are moved 10 seconds forward.
			GerLeadearboardPrizesAndPlayerStats.serverToLoacalDif = this.ServerTime.Subtract(dateTime).Duration();
			if (this.ServerTime > dateTime)
			{
				GerLeadearboardPrizesAndPlayerStats.serverTimeGraterThanLocal = true;
			}
			else
			{
				GerLeadearboardPrizesAndPlayerStats.serverTimeGraterThanLocal = false;
			}
			this.startupServerData = response.Data;
			UpdatePlayerScore.lastDisplayedScore = response.Data.highscore;
			this.leadearboardTable.UpdatePlayerScore(response.Data.highscore);
			StatisticsManager.ballanceWinAmount();
		}
		else
		{
			global::UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"Api Error Status:",
				response.StatusCode,
				" Url: ",
				response.Url
			}));
		}
	}

	/// <summary>
	/// Example: if daily winners were last set 23h 30m ago in server time, the board ends one day
	/// after that, so 30 minutes are returned. Once that moment has passed the result is zero,
	/// never negative.
	/// </summary>
	public static TimeSpan getTimeUntilDailyEnds()
	{
		DateTime curentSystemTimeUTC = GerLeadearboardPrizesAndPlayerStats.getCurentSystemTimeUTC();
		DateTime t = GerLeadearboardPrizesAndPlayerStats.LasRunSetDailyWinners.Add(new TimeSpan(1, 0, 0, 0));
		if (t > curentSystemTimeUTC)
		{
			return t.Subtract(curentSystemTimeUTC);
		}
		return new TimeSpan(0, 0, 0);
	}

	public static TimeSpan getTimeUntilWeeklyEnds()
	{
		DateTime curentSystemTimeUTC = GerLeadearboardPrizesAndPlayerStats.getCurentSystemTimeUTC();
		DateTime t = GerLeadearboardPrizesAndPlayerStats.LasRunSetWeeklyWinners.Add(new TimeSpan(7, 0, 0, 0));
		if (t > curentSystemTimeUTC)
		{
			return t.Subtract(curentSystemTimeUTC);
		}
		return new TimeSpan(0, 0, 0);
	}

	public static TimeSpan getTimeUntiMonthlyEnds()
	{
		DateTime curentSystemTimeUTC = GerLeadearboardPrizesAndPlayerStats.getCurentSystemTimeUTC();
		// The all-time board is counted as ending 30 days after its last winner run.
		DateTime t = GerLeadearboardPrizesAndPlayerStats.LasRunSetAllTimeWinners.Add(new TimeSpan(30, 0, 0, 0, 0));
		if (t > curentSystemTimeUTC)
		{
			return t.Subtract(curentSystemTimeUTC);
		}
		return new TimeSpan(0, 0, 0);
	}

	private DateTime ServerDateToDate(ServerDate serverDate)
	{
		// Components are used as sent, with no time zone, and out-of-range values make the
		// DateTime constructor throw.
		DateTime result = new DateTime(serverDate.year, serverDate.month, serverDate.day, serverDate.hour, serverDate.minute, serverDate.second);
		return result;
	}

	/// <summary>
	/// Returns local time, truncated to seconds and moved by the stored offset in the recorded
	/// direction, so it reads on the server's clock. Before any reply the offset is zero and plain
	/// local time comes back.
	/// </summary>
	private static DateTime getCurentSystemTimeUTC()
	{
		DateTime dateTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
		DateTime dateTime2;
		if (GerLeadearboardPrizesAndPlayerStats.serverTimeGraterThanLocal)
		{
			dateTime2 = dateTime.Add(GerLeadearboardPrizesAndPlayerStats.serverToLoacalDif);
		}
		else
		{
			dateTime2 = dateTime.Subtract(GerLeadearboardPrizesAndPlayerStats.serverToLoacalDif);
		}
		return dateTime2;
	}
}
