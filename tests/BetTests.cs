/*
 * Checks the slot's bet plus and minus buttons. Each tap moves the bet by one. A raise past the
 * maximum, a cut below the minimum, any change during free spins and a raise the credits cannot
 * cover all leave the bet where it was and open their own message panel.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BetTests : HostTest
    {
        [Fact]
        public void TheBetButtonsMoveTheBetWithinItsLimitsAndSayWhyTheyRefuse()
        {
            OpenSlot();
            PersistentData data = GameDataManager.persData;
            Host.Tap("BetPlusButton");
            Assert.Equal(11, data.CurentBet);

            // At the maximum the raise is refused and the bet stays, and the minus tap after it
            // lowers the bet to MaxBet - 1, the stake the spin below is charged for.
            data.CurentBet = data.MaxBet;
            Host.Tap("BetPlusButton");
            Assert.Equal(data.MaxBet, data.CurentBet);
            Assert.NotNull(Active("panelBetMaximumBet"));
            Host.Tap("BetMinusButton");
            Assert.Equal(2, Active("MessagePanel").GetComponent<Animator>().GetInteger("state"));

            Host.Tap("SpinButton");
            Host.Wait(10f);
            // Credits start at 10000 and a spin costs fifteen times the bet, so this is what is
            // left after one spin at MaxBet - 1, plus that spin's win.
            Assert.Equal(10000 - (data.MaxBet - 1) * 15 + GamesClasses.ReelsPayout.getLastSpinWinAmount(), GameDataManager.GetTotalCredit());

            data.CurentBet = BetLinesManager.Instance.GetMinBet();
            Host.Tap("BetMinusButton");
            Assert.Equal(1, data.CurentBet);
            Assert.NotNull(Active("panelBetMimimumBet"));

            data.FreeSpins = 2;
            Host.Tap("BetPlusButton");
            Assert.Equal(1, data.CurentBet);
            Assert.NotNull(Active("panelCanotChangeBeInFreeSpinMode"));
        }

        [Fact]
        public void ARaiseThatTheCreditsCouldNotPayIsRefused()
        {
            OpenSlot();
            // 155 credits cover 15 x 10 but not 15 x 11 = 165, so the raise from the opening bet
            // of 10 is refused.
            GameDataManager.persData.TotalCredit = 10 * 15 + 5;
            Host.Tap("BetPlusButton");
            Assert.Equal(10, GameDataManager.persData.CurentBet);
            Assert.NotNull(Active("panelBetNotEnoughtCredit"));
        }
    }
}
