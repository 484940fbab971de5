// The leaderboard, built in code on a canvas of its own over the menu and the slot: the server session
// and its queries, the table of scores with its tabs and the player's row, the leaderboard button, the
// login prompt it shows without a login, the place pop-up and the tournament details.
using Prefabs;
using Prinovio;
using UnityEngine;
using UnityEngine.UI;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Makes a child rect 10 wide and the given height. The cast relies on the child having
        /// been created with a RectTransform.
        /// </summary>
        static RectTransform Rect(GameObject parent, string name, float height)
        {
            RectTransform rect = (RectTransform)Child(parent, name, typeof(RectTransform)).transform;
            rect.sizeDelta = new Vector2(10f, height);
            return rect;
        }

        /// <summary>
        /// Three texts suffixed 1 to 3, so index 0 holds the first place's prize.
        /// </summary>
        static Text[] Prizes(GameObject parent, string name)
        {
            return new[] { UIText(parent, name + "1"), UIText(parent, name + "2"), UIText(parent, name + "3") };
        }

        /// <summary>A row of the table: rank, name and score, the medals of the first three places and the
        /// mark of the player's own row.</summary>
        static ScoreCell BuildScoreCell()
        {
            // The cell is built once as a root object, made an asset and handed to the table as
            // its cell prefab.
            GameObject go = new GameObject("ScoreCell", typeof(RectTransform));
            ((RectTransform)go.transform).sizeDelta = new Vector2(10f, 1f);
            ScoreCell cell = go.AddComponent<ScoreCell>();
            cell.Rank = UIText(go, "RowRank");
            cell.Name = UIText(go, "RowName");
            cell.Score = UIText(go, "RowScore");
            cell.Btn = Add<Button>(go, "RowButton");
            cell.GoldMedal = Add<Image>(go, "GoldMedal");
            cell.SilverMedal = Add<Image>(go, "SilverMedal");
            cell.BronzeMedal = Add<Image>(go, "BronzeMedal");
            cell.UserUndelineImage = Add<Image>(go, "PlayerRowMark");
            Engine.MakeAsset(go);
            return cell;
        }

        static void BuildLeaderboard(GameObject modals)
        {
            GameObject root = new GameObject("Leaderboard");
            ServerSesionManager session = root.AddComponent<ServerSesionManager>();
            LeadearboardTable table = root.AddComponent<LeadearboardTable>();
            QueryPlayerPositionPeriodicly position = root.AddComponent<QueryPlayerPositionPeriodicly>();
            QueryPlayerRewards rewards = root.AddComponent<QueryPlayerRewards>();
            GerLeadearboardPrizesAndPlayerStats stats = root.AddComponent<GerLeadearboardPrizesAndPlayerStats>();
            AchivmeantsTable achievements = root.AddComponent<AchivmeantsTable>();
            // The session holds every query component. The achievements table and the stats query
            // share the same rewards and table instances, and the table points back at the
            // session.
            Set(session, "mAchivmeantsTable", achievements);
            Set(session, "mLeadearboardTable", table);
            Set(session, "mQueryPlayerPositionPeriodicly", position);
            Set(session, "mQueryPlayerRewards", rewards);
            Set(session, "mUpdatePlayerScore", root.AddComponent<UpdatePlayerScore>());
            Set(session, "mGerLeadearboardPrizesAndPlayerStats", stats);
            Set(achievements, "mQueryPlayerRewards", rewards);
            Set(stats, "leadearboardTable", table);
            Set(table, "mServerSesionManager", session);

            // The canvas's hide clip ends by switching it off, which tells the game it has closed.
            GameObject canvas = Child(root, "LeaderboardCanvas", typeof(LeadearboardAnimatorController));
            // The table keeps the canvas and its animator, which the hide clip uses to switch the
            // canvas off.
            Set(table, "leaderboardCanvas", canvas);
            Set(table, "animator", Animated(canvas));
            canvas.GetComponent<Animator>().OnParameter(null, "ModalAlertHide", 0.5f, "DisablePannel", null);
            Set(table, "loadingImage", Child(canvas, "Loading"));
            Set(table, "userNameField", UIText(canvas, "PlayerName"));
            Set(table, "dailyScoreFiled", UIText(canvas, "PlayerDailyScore"));
            Set(table, "weeklyScoreFiled", UIText(canvas, "PlayerWeeklyScore"));
            Set(table, "allTimeScoreFiled", UIText(canvas, "PlayerAllTimeScore"));
            Set(table, "leadearBoardNameField", UIText(canvas, "LeaderboardName"));
            Set(table, "buttonSound", Child(canvas, "ButtonSound", typeof(AudioSource)).GetComponent<AudioSource>());
            // The table view is 10 by 10. The ScrollRect's content is a child rect that starts at
            // height 0.
            TableView view = Rect(canvas, "ScoreTable", 10f).gameObject.AddComponent<TableView>();
            view.gameObject.AddComponent<ScrollRect>().content = Rect(view.gameObject, "Content", 0f);
            Set(table, "_tableView", view);
            Set(table, "_cellPrefab", BuildScoreCell());
            // Each tab and button calls the named table method directly when clicked.
            UIButton(canvas, "DailyTab", table.DisplayDailyHighScores);
            UIButton(canvas, "WeeklyTab", table.DisplayWeaklyHighScores);
            UIButton(canvas, "AllTimeTab", table.DisplayAllTimeHighScores);
            UIButton(canvas, "TournamentDetailsButton", table.ShowTournamentDetailsPopUp);
            UIButton(canvas, "CloseLeaderboardButton", table.CloseLeadearboard);

            // The details modal lives under modals and starts inactive. It holds three prize
            // arrays of three texts each.
            TournamentDetailsController details = Add<TournamentDetailsController>(modals, "TournamentDetails");
            Set(details, "animator", Animated(details.gameObject));
            Set(details, "dailyprizesValues", Prizes(details.gameObject, "DailyPrize"));
            Set(details, "weeklyprizesValues", Prizes(details.gameObject, "WeeklyPrize"));
            Set(details, "allTimeprizesValues", Prizes(details.gameObject, "AllTimePrize"));
            UIButton(details.gameObject, "TournamentDetailsCloseButton", details.Cancel);
            details.gameObject.SetActive(false);
            Set(table, "detailsController", details);

            LeadeoardPlacePopUp place = Add<LeadeoardPlacePopUp>(modals, "LeadeoardPlacePopUp");
            Set(place, "animator", Animated(place.gameObject));
            Set(place, "prizesValues", Prizes(place.gameObject, "PlacePrize"));
            Set(place, "title", UIText(place.gameObject, "PlaceTitle"));
            Set(place, "message", UIText(place.gameObject, "PlaceMessage"));
            Set(place, "tournamentEndTimeText", UIText(place.gameObject, "PlaceTournamentEnd"));
            UIButton(place.gameObject, "PlaceOkButton", place.OkAction);
            UIButton(place.gameObject, "PlaceDontShowButton", place.Cancel);
            place.gameObject.SetActive(false);
            // The place pop-up is wired to the periodic position query, not to the table.
            Set(position, "leadeoardPlacePopUp", place);
            ModalRate rate = Add<ModalRate>(modals, "ModalRate");
            Set(rate, "animator", Animated(rate.gameObject));
            rate.gameObject.SetActive(false);
            // The rate modal is reached only through the rewards query.
            Set(rewards, "mModalRate", rate);

            // The login prompt starts inactive and is wired only to the leaderboards button below.
            ModalLoginWithFacebook login = Add<ModalLoginWithFacebook>(modals, "ModalLoginWithFacebook");
            Set(login, "animator", Animated(login.gameObject));
            Set(login, "message", UIText(login.gameObject, "ModalLoginMessage"));
            UIButton(login.gameObject, "ModalLoginButton", login.LoginWithFacebook);
            UIButton(login.gameObject, "ModalLoginCancelButton", login.Cancel);
            login.gameObject.SetActive(false);

            // The button is a sibling of the canvas, not its child, so switching the canvas off
            // does not hide the button.
            GameObject button = Child(root, "LeadearboardsButton", typeof(Image), typeof(Button));
            LeadearboardsButton leaderboards = button.AddComponent<LeadearboardsButton>();
            button.GetComponent<Button>().onClick.AddListener(leaderboards.OnEventReleased);
            // Two 10 by 1 rects mark where the button goes in the menu and in the game.
            Set(leaderboards, "inMenuPosition", Rect(root, "LeaderboardButtonInMenu", 1f));
            Set(leaderboards, "inGamePosition", Rect(root, "LeaderboardButtonInGame", 1f));
            Set(leaderboards, "mModalLoginWithFacebook", login);
        }
    }
}
