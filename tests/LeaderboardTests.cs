/*
 * Checks the leaderboard screen from the slot side. Rows are written into the "Highscores" table
 * through the mobile service client. A middle-line win is then forced on the reels, and the
 * board's rows, tabs, place pop-up and login gate are read back from the text Host.Show returns.
 * StorePlayer and WinOnTheMiddleLine are the two setup steps the tests combine. The forced win
 * depends on PayoutTests.MiddleRow, which builds a grid where only the middle line can pay.
 */
using System.Collections;
using System.Text.RegularExpressions;
using GamesClasses;
using Unity3dAzure.AppServices;
using Xunit;
using static GamesClasses.SymbolID;

namespace Tests
{
    /// <summary>
    /// Other players' scores are stored on the server stand-in first; the tester signs in with the
    /// Facebook session kept from an earlier launch, unless a test says otherwise.
    /// </summary>
    public class LeaderboardTests : HostTest
    {
        /// <summary>
        /// Drives the Insert coroutine to completion by calling MoveNext until it returns false, so
        /// the row exists before the test continues. The id is "id-" plus the name, giving one row
        /// per name, and the same score goes into the daily, weekly and all-time fields.
        /// </summary>
        static void StorePlayer(string name, int score)
        {
            IEnumerator insert = new MobileServiceClient("test").GetTable<Highscore>("Highscores")
                .Insert(new Highscore { id = "id-" + name, username = name, dailyScore = score, wealyScore = score, allTimeScore = score });
            while (insert.MoveNext())
            {
            }
        }

        /// <summary>
        /// Replaces the drawn symbols with the given middle row and ends the spin directly rather
        /// than spinning. The six-second wait lets the post-spin sequence run before the caller
        /// taps anything.
        /// </summary>
        void WinOnTheMiddleLine(params SymbolID[] middle)
        {
            GReelsController.Instance.mReelsPayout.gameSymbolsID = PayoutTests.MiddleRow(middle);
            GReelsController.Instance.EndSpin();
            Host.Wait(6f);
        }

        [Fact]
        public void WinsGoUpAsTheScoreAndTheBoardListsThePlayersByScoreWithThePlayersRowMarked()
        {
            StorePlayer("Bob", 500);
            StorePlayer("Cy", 100);
            OpenSlot();
            WinOnTheMiddleLine(REEL_J, REEL_J, REEL_J, REEL_9, REEL_10);

            Host.Tap("LeadearboardsButton");
            Host.Wait(2f);
            string board = Host.Show();
            // The tester's J-J-J win scores 350 here, which falls between Bob's 500 and Cy's 100.
            // The Singleline option lets the pattern check that order across line breaks.
            Assert.Matches(new Regex("RowName: Bob\\ntext RowScore: 500.*RowName: Tester \\ntext RowScore: 350.*RowName: Cy", RegexOptions.Singleline), board);
            Assert.Contains("LeaderboardName: Daily Leadearboard", board);
            Prefabs.ScoreCell[] cells = UnityEngine.Object.FindObjectsOfType<Prefabs.ScoreCell>();
            // There is one cell per listed player, and only the middle one, the tester's row, has
            // its underline image enabled. The expected array assumes FindObjectsOfType returns
            // the cells in board order.
            Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(cells, c => c.UserUndelineImage.enabled));

            Host.Tap("WeeklyTab");
            Host.Wait(1f);
            Assert.Contains("LeaderboardName: Weekly Leadearboard", Host.Show());
            Host.Tap("AllTimeTab");
            Host.Wait(1f);
            // The all-time tab still shows 350, because the tester has won once and StorePlayer
            // wrote the same figure to every column.
            Assert.Contains("text RowScore: 350", Host.Show());
            Host.Tap("CloseLeaderboardButton");
            Host.Wait(1f);
            Assert.Null(Active("LeaderboardCanvas"));
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void ThePlacePopUpShowsWhenThePlayersDailyPlaceImproves()
        {
            // Ten players at 1000, 2000 and so on up to 10000 rank above the tester's first win,
            // so the later jackpot has a daily place to climb.
            for (int i = 1; i <= 10; i++)
            {
                StorePlayer("P" + i, 1000 * i);
            }
            OpenSlot();
            WinOnTheMiddleLine(REEL_J, REEL_J, REEL_J, REEL_9, REEL_10);
            Host.Wait(60f);
            WinOnTheMiddleLine(REEL_JACKPOT, REEL_JACKPOT, REEL_JACKPOT, REEL_JACKPOT, REEL_JACKPOT);
            // The place pop-up is not active right after the jackpot. The message only appears
            // after the long wait below.
            Assert.Null(Active("LeadeoardPlacePopUp"));

            Host.Wait(900f);
            Assert.Contains("You are now number 1 in the Daily Leaderboard!", Host.Show());
            Host.Tap("PlaceOkButton");
        }

        [Fact]
        public void WithoutALoginTheLeaderboardButtonAsksForTheFacebookLogin()
        {
            // Starts with no saved login session, so tapping the leaderboard button shows the
            // login modal instead of the board.
            Start(facebookSession: false);
            Host.Wait(2f);
            Host.Tap("StartMsgCancelButton");
            Host.Wait(1f);
            Host.Tap("LeadearboardsButton");
            Host.Wait(1f);
            Assert.Null(Active("LeaderboardCanvas"));
            Assert.Contains("Login with Facebook to acces the leadearboard", Host.Show());

            // Logging in from that modal and closing the alert that follows is what lets the next
            // tap open the canvas.
            Host.Tap("ModalLoginButton");
            Host.Wait(2f);
            Host.Tap("ModalAlertCloseButton");
            Host.Wait(1f);
            Host.Tap("LeadearboardsButton");
            Host.Wait(1f);
            Assert.NotNull(Active("LeaderboardCanvas"));
        }
    }
}
