/*
 * Checks how a finished spin is paid without a random draw. A chosen symbol grid is written into
 * the payout and EndSpin is called directly. Each test then reads the win amount, the winning-line
 * count, the credit, the mini-game fields, free spins, the bonus event or the big-win display.
 * MiddleRow builds the grid and EndSpinOn applies it to a freshly opened slot; LeaderboardTests
 * reuses MiddleRow for its forced wins.
 */
using GamesClasses;
using UnityEngine;
using Xunit;
using static GamesClasses.SymbolID;

namespace Tests
{
    /// <summary>
    /// Ends a spin on a chosen draw: the first reel shows Q above and below the middle row, the second
    /// K, the third A, so only the middle line (line 1) can win, with the middle row given.
    /// </summary>
    public class PayoutTests : HostTest
    {
        /// <summary>
        /// Returns five reels of top, middle and bottom rows, with the same filler above and below
        /// the given middle. For example, MiddleRow(J, WILD, J, 9, 10) makes reel 1 {K, WILD, K}.
        /// The middle array needs at least five entries (fewer throws IndexOutOfRangeException),
        /// and any extra are ignored.
        /// </summary>
        internal static SymbolID[][] MiddleRow(params SymbolID[] middle)
        {
            SymbolID[] others = { REEL_Q, REEL_K, REEL_A, REEL_9, REEL_10 };
            SymbolID[][] grid = new SymbolID[5][];
            for (int reel = 0; reel < 5; reel++)
            {
                grid[reel] = new[] { others[reel], middle[reel], others[reel] };
            }
            return grid;
        }

        /// <summary>
        /// Opens the slot before touching GReelsController.Instance, replaces the drawn symbols
        /// with the grid and ends the spin. It returns the controller so tests can read its fields.
        /// </summary>
        GReelsController EndSpinOn(SymbolID[][] grid)
        {
            OpenSlot();
            GReelsController reels = GReelsController.Instance;
            reels.mReelsPayout.gameSymbolsID = grid;
            reels.EndSpin();
            return reels;
        }

        [Fact]
        public void AWildStandsInForTheLinesSymbolAndTheLineIsPaidFromThePaytable()
        {
            GReelsController reels = EndSpinOn(MiddleRow(REEL_J, REEL_WILD, REEL_J, REEL_9, REEL_10));

            int expected = PytablePanel.paytableMultipliers[(int)REEL_J][2] * 10;
            Assert.Equal(expected, ReelsPayout.getLastSpinWinAmount());
            Assert.Equal(1, reels.mReelsPayout.mWinningLinesNo);
            Assert.Equal(10000 + expected, GameDataManager.GetTotalCredit());
            Assert.Equal(-1, reels.mMiniGameLineIndex);
        }

        [Fact]
        public void ThreeBonusSymbolsFromTheFirstReelEnterTheBonusGame()
        {
            bool triggered = false;
            UnityEngine.Events.UnityAction listener = () => triggered = true;
            OpenSlot();
            // The listener is added after OpenSlot and removed right after EndSpin, so only this
            // spin's TriggerBonusGame event can set the flag.
            EventManager.StartListening(EventsInGame.TriggerBonusGame, listener);
            GReelsController reels = GReelsController.Instance;
            reels.mReelsPayout.gameSymbolsID = MiddleRow(REEL_BONUS1, REEL_BONUS1, REEL_BONUS1, REEL_9, REEL_10);
            reels.EndSpin();
            EventManager.StopListening(EventsInGame.TriggerBonusGame, listener);

            Assert.True(triggered);
            Assert.Equal(BonuesGames.bonusGame, reels.mReelsPayout.EnterMiniGameID);
            // Line index 0 is the middle line, and the three bonus symbols make the count 3.
            Assert.Equal(0, reels.mMiniGameLineIndex);
            Assert.Equal(3, reels.MiniGameSymbolsCount);
        }

        [Fact]
        public void FreeSpinSymbolsOnALineGiveFreeSpinsThatPayTheNextSpin()
        {
            // Free-spin symbols sit on reels 1, 3 and 5 with a J between them. The test reads the
            // number actually granted rather than assuming one.
            GReelsController reels = EndSpinOn(MiddleRow(REEL_FREESPIN, REEL_J, REEL_FREESPIN, REEL_9, REEL_FREESPIN));
            int freeSpins = GameDataManager.persData.FreeSpins;
            Assert.True(freeSpins > 0);
            Assert.Equal(freeSpins, reels.mReelsPayout.mCurentSpinFreeSpinsNumber);
            // The screen text has " / " turned into line breaks before the two-line message is
            // matched.
            Assert.Contains("You Won\n" + freeSpins + "X Free Spins!", Host.Show().Replace(" / ", "\n"));
            Assert.Equal("FREE", Active("SpinLabelEnabled").GetComponent<TMPro.TextMeshPro>().text);
            int credits = GameDataManager.GetTotalCredit();
            Host.Wait(6f);

            Host.Tap("SpinButton");
            Host.Wait(10f);

            // The next spin uses up one free spin, adds whatever free spins it wins itself, and
            // costs no credit, so credit rises only by its win.
            Assert.Equal(freeSpins - 1 + reels.mReelsPayout.mCurentSpinFreeSpinsNumber, GameDataManager.persData.FreeSpins);
            Assert.Equal(credits + ReelsPayout.getLastSpinWinAmount(), GameDataManager.GetTotalCredit());
        }
    
        [Fact]
        public void AWinOverTheThresholdShowsTheBigWinAndTheLinesWonUntilItHides()
        {
            EndSpinOn(MiddleRow(REEL_JACKPOT, REEL_JACKPOT, REEL_JACKPOT, REEL_JACKPOT, REEL_JACKPOT));
            int won = ReelsPayout.getLastSpinWinAmount();
            // Five jackpots must pay more than ten times BIG_WIN_TRESHOLD, the same bound the
            // under-threshold test stays within.
            Assert.True(won > 10 * BigWinController.BIG_WIN_TRESHOLD);
            Host.Wait(2f);

            string screen = Host.Show();
            Assert.Contains("text mMessage: Big Win !", screen);
            Assert.Contains("text mCoinsVamlueText: " + won + " Coins", screen);
            Assert.Contains("text InfoLabel: Line 1 Pays " + won + " Coins", screen);
            Assert.True(BigWinController.Instance.coinSpringPartSystm.isPlaying);

            // Six seconds after the spin, the big-win text is gone and the coin particles have
            // stopped.
            Host.Wait(4f);
            Assert.DoesNotContain("Big Win", Host.Show());
            Assert.False(BigWinController.Instance.coinSpringPartSystm.isPlaying);
        }

        [Fact]
        public void AWinUnderTheThresholdShowsNoBigWin()
        {
            EndSpinOn(MiddleRow(REEL_J, REEL_J, REEL_J, REEL_9, REEL_10));
            // Three J pay at or under ten times the threshold, so no mMessage line appears on
            // screen.
            Assert.True(ReelsPayout.getLastSpinWinAmount() <= 10 * BigWinController.BIG_WIN_TRESHOLD);
            Host.Wait(1f);
            Assert.DoesNotContain("mMessage", Host.Show());
        }
    }
}
