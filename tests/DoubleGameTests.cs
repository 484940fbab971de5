/*
 * Plays the double game after a rigged winning spin. The menu button stakes the 350 won on the
 * wheel, and each case then spins to a win, spins to a loss or collects. Each checks the wheel's
 * message and the credits against the total noted before the stake was taken.
 */
using GamesClasses;
using Xunit;
using static GamesClasses.SymbolID;

namespace Tests
{
    /// <summary>
    /// A spin that wins 35 x 10 on its middle line, then the double game with the wheel's slices set
    /// to the multiplier the case needs (the payout draws its slice from its own unseeded generator).
    /// </summary>
    public class DoubleGameTests : HostTest
    {
        const int Stake = 350;

        int StartDoubleGame(int multiplier)
        {
            OpenSlot();
            GReelsController.Instance.mReelsPayout.gameSymbolsID = PayoutTests.MiddleRow(REEL_J, REEL_J, REEL_J, REEL_9, REEL_10);
            GReelsController.Instance.EndSpin();
            Host.Wait(6f);
            // The credits noted here already include the spin's win, and entering the double game
            // must take exactly the stake back off them.
            Assert.Equal(Stake, ReelsPayout.getLastSpinWinAmount());
            int credits = GameDataManager.GetTotalCredit();

            Host.Tap("MenuButton");
            Host.Wait(3f);
            Assert.Equal(credits - Stake, GameDataManager.GetTotalCredit());
            Assert.Contains("text SpinLabelEnabled: DOUBLE", Host.Show());
            // Every slice holds the same multiplier, so whichever slice the unseeded draw picks,
            // the outcome is fixed.
            WheelOfFortunePayout.Instance.curBonusMultipliers = new[] { multiplier, multiplier, multiplier, multiplier };
            return credits;
        }

        [Fact]
        public void AWonWheelPaysTwiceTheStakeAndTheSlotGoesOn()
        {
            int credits = StartDoubleGame(2);
            Host.Tap("SpinButton");
            Host.Wait(14f);

            Assert.Contains("text WheelMessage: You won <size=1.2>" + 2 * Stake + "</size> coins! / Spin the reels!", Host.Show());
            // The credits fell by 350 on entry, and a multiplier of 2 pays 700, which nets the
            // noted total plus 350.
            Assert.Equal(credits + Stake, GameDataManager.GetTotalCredit());
            Host.Tap("SpinButton");
            // A spin from the wheel's screen starts the reels again, and once they stop the wheel
            // is gone.
            Assert.True(SpinButton.ISSpinning);
            Host.Wait(10f);
            Assert.Null(Active("WheelOfFortune"));
            Assert.Empty(UnityEngine.Engine.Errors);
        }

        [Fact]
        public void ALostWheelKeepsTheStake()
        {
            int credits = StartDoubleGame(0);
            Host.Tap("SpinButton");
            Host.Wait(14f);

            Assert.Contains("text WheelMessage: Better luck next time! / Spin the reels!", Host.Show());
            // A multiplier of 0 pays nothing, so the stake taken on entry stays lost.
            Assert.Equal(credits - Stake, GameDataManager.GetTotalCredit());
        }

        [Fact]
        public void CollectingBeforeTheWheelTurnsGivesTheStakeBack()
        {
            int credits = StartDoubleGame(0);
            // A second tap of the menu button, before the wheel turns, collects the stake, which
            // returns the credits to the total noted before entry.
            Host.Tap("MenuButton");
            Host.Wait(1f);

            Assert.Contains("text WheelMessage: Collected <size=1.2>" + Stake + "</size> coins! / Spin the reels!", Host.Show());
            Assert.Equal(credits, GameDataManager.GetTotalCredit());
            Assert.True(Active("SpinButton").GetComponent<UnityEngine.BoxCollider2D>().enabled);

            // Back at the reels, the scene music pauses with the phone's focus and comes back with it.
            Host.Execute("focus off");
            Host.Execute("focus on");
            Assert.True(Active("SoundSceneLoop").GetComponent<UnityEngine.AudioSource>().isPlaying);
        }
    }
}
