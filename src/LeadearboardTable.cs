/*
 * Shows the daily, weekly or all-time leaderboard as a scrolling table fed from the service's
 * Highscores table, fetching 50 rows a page and loading the next page as the view nears its
 * bottom. Network callbacks only store results and set flags; Update applies them by reloading the
 * table and showing the player's own score. Switching board clears the rows, stops any page
 * request in flight and restarts a per-second countdown to the board's end, taken from
 * GerLeadearboardPrizesAndPlayerStats. StartHighscores must run before any fetch, since it creates
 * the table handle.
 */
using Prefabs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prinovio;
using Unity3dAzure.AppServices;
using UnityEngine;
using UnityEngine.UI;

public class LeadearboardTable : MonoBehaviour, ITableViewDataSource
{
	public enum DisplayedLeadearBoardType
	{
		Daily,
		Weaekly,
		AllTime
	}

	[SerializeField]
	private ServerSesionManager mServerSesionManager;

	/// <summary>
	/// Rows in rank order, with row i shown as rank i + 1. The list is replaced on a first page or
	/// a full read and appended to on later pages.
	/// </summary>
	private List<Highscore> _scores = new List<Highscore>();

	private MobileServiceTable<Highscore> _table;

	/// <summary>
	/// Player score waiting to be shown. A callback sets it, and the next Update displays it and
	/// clears it.
	/// </summary>
	private Highscore _score;

	[Header("UI")]
	[SerializeField]
	private GameObject loadingImage;

	[SerializeField]
	private TableView _tableView;

	[SerializeField]
	private ScoreCell _cellPrefab;

	/// <summary>
	/// Set by the read callbacks so that the table reload happens in Update, not inside the request
	/// callback.
	/// </summary>
	private bool HasNewData;

	private LeadearboardTable.DisplayedLeadearBoardType displayedLeadearBoardType;

	/// <summary>
	/// True when the rows came from the paged query; only then does scrolling fetch more.
	/// </summary>
	private bool _isPaginated;

	/// <summary>
	/// Share of the scrollable height near the bottom that triggers the next page;
	/// OnScrollValueChanged uses 0.2 directly.
	/// </summary>
	private const float _infiniteScrollSize = 0.2f;

	/// <summary>
	/// Stops a second page request from starting while one is pending. The page callback clears it
	/// whether the request failed or not.
	/// </summary>
	private bool _isLoadingNextPage;

	private const uint _noPageResults = 50u;

	/// <summary>
	/// Row offset of the next page request, stepping by 50.
	/// </summary>
	private uint _skip;

	/// <summary>
	/// Total matching rows reported by the server with each page; while it is zero, no further
	/// pages are requested.
	/// </summary>
	private uint _totalCount;

	/// <summary>
	/// The page request in flight, stopped by ResetList so a late answer for the board left cannot
	/// replace the new board's rows.
	/// </summary>
	private Coroutine _pageRequest;

	[Space(10f), SerializeField]
	private GameObject leaderboardCanvas;

	[SerializeField]
	private Text userNameField;

	[SerializeField]
	private Text dailyScoreFiled;

	[SerializeField]
	private Text weeklyScoreFiled;

	[SerializeField]
	private Text allTimeScoreFiled;

	[SerializeField]
	private Text leadearBoardNameField;

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private TimeSpan timeUntilTurnamentEnd;

	[SerializeField]
	private TournamentDetailsController detailsController;

	[SerializeField]
	private AudioSource buttonSound;

	public static AudioSource buttonsSoundStatic;

	private string tournamentName;

	private void Awake()
	{
		LeadearboardTable.buttonsSoundStatic = this.buttonSound;
	}

	/// <summary>
	/// Must run before Read, Query or any board display, since it creates _table. It also hides the
	/// canvas until OpenLeadearboard shows it.
	/// </summary>
	public void StartHighscores()
	{
		this.leaderboardCanvas.SetActive(false);
		this._table = this.mServerSesionManager.getMobileServiceClient().GetTable<Highscore>("Highscores");
		this._tableView.dataSource = this;
		EventManager.StartListening(EventsInGame.OpenLeadearboard, new UnityEngine.Events.UnityAction(this.OpenLeadearboard));
	}

	private void OnDestroy()
	{
		EventManager.StopListening(EventsInGame.OpenLeadearboard, new UnityEngine.Events.UnityAction(this.OpenLeadearboard));
	}

	private void Update()
	{
		// Applies the results the callbacks stored by rebuilding the rows with the scrollbars
		// locked, then shows any pending player score.
		if (this._tableView != null && this.HasNewData)
		{
			this.loadingImage.SetActive(false);
			this.SetInteractableScrollbars(false);
			this._tableView.ReloadData();
			this.SetInteractableScrollbars(true);
			this.HasNewData = false;
		}
		if (this._score != null)
		{
			this.DisplayScore(this._score);
			this._score = null;
		}
	}

	public void UpdatePlayerScore(Highscore score)
	{
		this._score = score;
	}

	public void Read()
	{
		StartCoroutine(this._table.Read<Highscore>(new Action<Unity3dAzure.AppServices.IRestResponse<Highscore[]>>(this.OnReadCompleted)));
	}

	private void OnReadCompleted(global::Unity3dAzure.AppServices.IRestResponse<Highscore[]> response)
	{
		if (!response.IsError)
		{
			Highscore[] data = response.Data;
			// A full read is not paged, so scrolling stops asking for more rows.
			this._isPaginated = false;
			this._scores = data.ToList<Highscore>();
			this.HasNewData = true;
		}
		else
		{
			global::UnityEngine.Debug.LogWarning(string.Concat(new object[]
			{
				"Read Error Status:",
				response.StatusCode,
				" Url: ",
				response.Url
			}));
		}
	}

	private void OnReadNestedResultsCompleted(global::Unity3dAzure.AppServices.IRestResponse<NestedResults<Highscore>> response)
	{
		if (!response.IsError)
		{
			Highscore[] results = response.Data.results;
			this._totalCount = response.Data.count;
			this._isPaginated = true;
			// Skip zero means this is the first page of a freshly reset board, so the rows are
			// replaced; any later page is appended after the existing rows.
			if (this._skip != 0u)
			{
				this._scores.AddRange(results.ToList<Highscore>());
			}
			else
			{
				this._scores = results.ToList<Highscore>();
			}
			this.HasNewData = true;
		}
		else
		{
			global::UnityEngine.Debug.LogWarning("Read Nested Results Error Status:" + response.StatusCode.ToString() + " Url: " + response.Url);
		}
		// Cleared on errors too, so scrolling is not blocked for good.
		this._isLoadingNextPage = false;
	}

	private void GetPageHighscores()
	{
		this._isLoadingNextPage = true;
		global::Unity3dAzure.AppServices.CustomQuery query;
		// Each board keeps only rows with a positive score in its own column, sorted highest first
		// and taken 50 at a time from _skip, returning id, username and that score.
		if (this.displayedLeadearBoardType == LeadearboardTable.DisplayedLeadearBoardType.Daily)
		{
			query = new global::Unity3dAzure.AppServices.CustomQuery("dailyScore gt 0 ", "dailyScore desc", 50u, this._skip, "id, username, dailyScore ", MobileServiceSystemProperty.nil, false);
		}
		else if (this.displayedLeadearBoardType == LeadearboardTable.DisplayedLeadearBoardType.Weaekly)
		{
			query = new global::Unity3dAzure.AppServices.CustomQuery("wealyScore gt 0 ", "wealyScore desc", 50u, this._skip, "id, username,  wealyScore ", MobileServiceSystemProperty.nil, false);
		}
		else
		{
			query = new global::Unity3dAzure.AppServices.CustomQuery("allTimeScore gt 0 ", "allTimeScore desc", 50u, this._skip, "id, username, allTimeScore ", MobileServiceSystemProperty.nil, false);
		}
		// Kept so that ResetList can stop it.
		this._pageRequest = StartCoroutine(this._table.Query<Highscore>(query, new Action<global::Unity3dAzure.AppServices.IRestResponse<NestedResults<Highscore>>>(this.OnReadNestedResultsCompleted)));
	}

	private void Query(global::Unity3dAzure.AppServices.CustomQuery query)
	{
		StartCoroutine(this._table.Query<Highscore>(query, new Action<global::Unity3dAzure.AppServices.IRestResponse<Highscore[]>>(this.OnReadCompleted)));
	}

	/// <summary>
	/// Reloading at once empties the visible rows. The loading image stays until Update sees new
	/// data. A page request still in flight is stopped.
	/// </summary>
	private void ResetList()
	{
		if (this._pageRequest != null)
		{
			base.StopCoroutine(this._pageRequest);
		}
		// Back to the first page, so the next callback replaces the rows instead of appending to
		// them.
		this._skip = 0u;
		this._scores = new List<Highscore>();
		this._tableView.ReloadData();
		this.loadingImage.SetActive(true);
	}

	public void DisplayDailyHighScores()
	{
		// The reset comes before the board type changes and the first page is requested. The
		// countdown is stopped by name, which works because it is also started by name.
		this.ResetList();
		this.displayedLeadearBoardType = LeadearboardTable.DisplayedLeadearBoardType.Daily;
		this.GetPageHighscores();
		this.tournamentName = "Daily Leadearboard";
		base.StopCoroutine("updateTournamentEndTime");
		this.timeUntilTurnamentEnd = GerLeadearboardPrizesAndPlayerStats.getTimeUntilDailyEnds();
		StartCoroutine("updateTournamentEndTime");
		if (GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic != null)
		{
			LeadearboardTable.buttonsSoundStatic.Play();
		}
	}

	public void DisplayAllTimeHighScores()
	{
		this.ResetList();
		this.displayedLeadearBoardType = LeadearboardTable.DisplayedLeadearBoardType.AllTime;
		this.GetPageHighscores();
		this.tournamentName = "All Time Leadearboard";
		base.StopCoroutine("updateTournamentEndTime");
		this.timeUntilTurnamentEnd = GerLeadearboardPrizesAndPlayerStats.getTimeUntiMonthlyEnds();
		StartCoroutine("updateTournamentEndTime");
		if (GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic != null)
		{
			LeadearboardTable.buttonsSoundStatic.Play();
		}
	}

	public void DisplayWeaklyHighScores()
	{
		this.ResetList();
		this.displayedLeadearBoardType = LeadearboardTable.DisplayedLeadearBoardType.Weaekly;
		this.GetPageHighscores();
		this.tournamentName = "Weekly Leadearboard";
		base.StopCoroutine("updateTournamentEndTime");
		this.timeUntilTurnamentEnd = GerLeadearboardPrizesAndPlayerStats.getTimeUntilWeeklyEnds();
		StartCoroutine("updateTournamentEndTime");
		if (GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic != null)
		{
			LeadearboardTable.buttonsSoundStatic.Play();
		}
	}

	public void ShowTournamentDetailsPopUp()
	{
		this.detailsController.ShowTournamentDetails();
		if (GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic != null)
		{
			LeadearboardTable.buttonsSoundStatic.Play();
		}
	}

	public void CloseLeadearboard()
	{
		this.animator.Play("ModalAlertHide");
		if (GameSettings.isSoundEnable && LeadearboardTable.buttonsSoundStatic != null)
		{
			LeadearboardTable.buttonsSoundStatic.Play();
		}
	}

	public void OpenLeadearboard()
	{
		this.leaderboardCanvas.SetActive(true);
		this.animator.Play("ModalAlertPop");
		// Opening always starts on the daily board.
		this.DisplayDailyHighScores();
	}

	private IEnumerator updateTournamentEndTime()
	{
		for (;;)
		{
			// Remaining time is read before the one-second step, so 3 seconds left shows 2s, 1s
			// and 0s, and the next tick, which reads 0, ends the loop.
			double totalSeconds = this.timeUntilTurnamentEnd.TotalSeconds;
			this.timeUntilTurnamentEnd = this.timeUntilTurnamentEnd.Subtract(new TimeSpan(0, 0, 1));
			if (totalSeconds <= 0.0)
			{
				break;
			}
			// Days are left out when zero, so 0 days 5h 3m 2s shows as 5h 3m 2s.
			this.leadearBoardNameField.text = string.Concat(new object[]
			{
				this.tournamentName,
				"\n",
				(this.timeUntilTurnamentEnd.Days == 0) ? string.Empty : (this.timeUntilTurnamentEnd.Days + "d "),
				this.timeUntilTurnamentEnd.Hours,
				"h ",
				this.timeUntilTurnamentEnd.Minutes,
				"m ",
				this.timeUntilTurnamentEnd.Seconds,
				"s"
			});
			yield return new WaitForSeconds(1f);
		}
		// At the end the title goes back to the plain name. If a stats reply has been seen, a
		// fresh request is forced, which refreshes the last-run times for the next countdown.
		this.leadearBoardNameField.text = this.tournamentName;
		if (GerLeadearboardPrizesAndPlayerStats.GetPlayerStatsReceived())
		{
			EventManager.TriggerEvent(EventsInGame.ForceGetAchivmentsAndPlayerStats);
		}
		yield break;
	}

	private void DisplayScore(Highscore highscore)
	{
		this.userNameField.text = highscore.username;
		this.dailyScoreFiled.text = highscore.dailyScore.ToString();
		this.weeklyScoreFiled.text = highscore.wealyScore.ToString();
		this.allTimeScoreFiled.text = highscore.allTimeScore.ToString();
	}

	public void ClearScore()
	{
		this.userNameField.text = string.Empty;
		this.dailyScoreFiled.text = string.Empty;
		this.weeklyScoreFiled.text = string.Empty;
		this.allTimeScoreFiled.text = string.Empty;
	}

	/// <summary>
	/// Fails only for a null or empty username; the second flag is always true.
	/// </summary>
	private bool Validate(Highscore highscore)
	{
		bool result = true;
		bool flag = true;
		if (string.IsNullOrEmpty(highscore.username))
		{
			result = false;
			Debug.LogWarning("Error, player username required");
		}
		return result && flag;
	}

	public int GetNumberOfRowsForTableView(TableView tableView)
	{
		return this._scores.Count<Highscore>();
	}

	/// <summary>
	/// Every row has the cell prefab's height.
	/// </summary>
	public float GetHeightForRowInTableView(TableView tableView, int row)
	{
		return ((RectTransform)this._cellPrefab.transform).rect.height;
	}

	public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
	{
		// Reuses a cell if the table has one free; otherwise a new cell is made from the prefab.
		ScoreCell scoreCell = tableView.GetReusableCell(this._cellPrefab.reuseIdentifier) as ScoreCell;
		if (scoreCell == null)
		{
			scoreCell = (UnityEngine.Object.Instantiate(this._cellPrefab) as ScoreCell);
		}
		Highscore highscore = this._scores.ElementAt(row);
		scoreCell.Name.text = highscore.username;
		if (this.displayedLeadearBoardType == LeadearboardTable.DisplayedLeadearBoardType.Daily)
		{
			scoreCell.Score.text = highscore.dailyScore.ToString();
		}
		else if (this.displayedLeadearBoardType == LeadearboardTable.DisplayedLeadearBoardType.Weaekly)
		{
			scoreCell.Score.text = highscore.wealyScore.ToString();
		}
		else if (this.displayedLeadearBoardType == LeadearboardTable.DisplayedLeadearBoardType.AllTime)
		{
			scoreCell.Score.text = highscore.allTimeScore.ToString();
		}
		// Rank is the 1-based row. The button is named with the 0-based row, and medals are chosen
		// by rank.
		scoreCell.Rank.text = (row + 1).ToString() + ".";
		scoreCell.Btn.name = row.ToString();
		scoreCell.ActivateMedals(row + 1);
		// Underlines the row whose username equals the name DisplayScore last wrote into
		// userNameField.
		if (userNameField.text == highscore.username)
			scoreCell.UserUndelineImage.enabled = true;
		else
			scoreCell.UserUndelineImage.enabled = false;
		return scoreCell;
	}

	private void OnEnable()
	{
		this._tableView.GetComponent<ScrollRect>().onValueChanged.AddListener(new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(this.OnScrollValueChanged));
	}

	private void OnDisable()
	{
		if (this._tableView != null)
		{
			this._tableView.GetComponent<ScrollRect>().onValueChanged.RemoveListener(new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(this.OnScrollValueChanged));
		}
	}

	private void OnScrollValueChanged(Vector2 newScrollValue)
	{
		if (!this._isPaginated || this._totalCount == 0u || this._isLoadingNextPage)
		{
			return;
		}
		// Example: a scrollable height of 1000 and a scrollY of 850 leave 150 below, which is
		// within the 200-unit threshold, so the next page is requested.
		float num = this._tableView.scrollableHeight - this._tableView.scrollY;
		float num2 = 0.2f * this._tableView.scrollableHeight;
		if (num > num2)
		{
			return;
		}
		// With a count of 120, requests go out at skip 50, 100 and 150. After that, 150 is not
		// below 120, so no more requests are made.
		if (this._skip < this._totalCount)
		{
			this._isLoadingNextPage = true;
			this._skip += 50u;
			this.GetPageHighscores();
		}
	}

	private void SetInteractableScrollbars(bool isInteractable)
	{
		Scrollbar[] componentsInChildren = this._tableView.GetComponentsInChildren<Scrollbar>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].interactable = isInteractable;
		}
	}
}
