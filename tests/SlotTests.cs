/*
 * Checks the basic slot loop. The menu opens the slot, and a spin takes the bet, draws reels that
 * match their strips and credits the win. Experience raises the level and the maximum bet, the
 * object pool runs out, and too little credit stops a spin. FirstBet, 150 as 10 times 15, is the
 * opening bet behind the credit and experience figures here. StandsOnStrip checks that each drawn
 * reel shows three consecutive stops of its strip.
 */
using System;
using GamesClasses;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SlotTests : HostTest
    {
        const int FirstBet = 10 * 15;

        [Fact]
        public void TheMainMenuShowsTheCreditAndItsFirstLevelButtonOpensTheSlot()
        {
            Start();
            Host.Wait(2f);
            Assert.Equal("10000", Active("TotalCredit").GetComponent<TextMeshPro>().text);
            Assert.Null(Active("SpinButton"));

            Host.Tap("Level1Button");
            Host.Wait(2f);

            Assert.Null(Active("MainMenu"));
            GameObject spin = Active("SpinButton");
            Assert.True(spin.GetComponent<BoxCollider2D>().enabled);
            Assert.True(spin.GetComponent<GButton>().IsActive());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ASpinTakesTheBetDrawsFromTheStripsAndCreditsTheWin()
        {
            OpenSlot(seed: 5);
            GReelsController reels = GReelsController.Instance;
            SymbolID[][] before = reels.mReelsPayout.gameSymbolsID;

            Host.Tap("SpinButton");
            Host.Wait(10f);

            SymbolID[][] drawn = reels.mReelsPayout.gameSymbolsID;
            // Each spin leaves a new grid array, not the one the slot started with.
            Assert.NotSame(before, drawn);
            for (int reel = 0; reel < 5; reel++)
            {
                Assert.True(StandsOnStrip(GameReels.reelsSymbols[reel], drawn[reel]), "reel " + reel);
            }
            // Credit is 10000 less the opening bet plus whatever this spin won.
            Assert.Equal(10000 - FirstBet + ReelsPayout.getLastSpinWinAmount(), GameDataManager.GetTotalCredit());
            Assert.False(SpinButton.ISSpinning);
            Assert.True(Active("SpinButton").GetComponent<BoxCollider2D>().enabled);

            Host.Tap("SpinButton");
            Host.Wait(10f);
            Assert.NotSame(drawn, reels.mReelsPayout.gameSymbolsID);
            // The first spin's won fruits flew to the bottle at this spin and are gone; the reels' 15 are left.
            Assert.Equal(15, UnityEngine.Object.FindObjectsOfType<WinSymbol>().Length);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ASpinThatFillsTheLevelRaisesTheLevelAndTheMaximumBet()
        {
            OpenSlot();
            PersistentData data = GameDataManager.persData;
            // 1000 - 300 + 50 gives 750; one spin's 150 makes 900, the 90.00% shown. The second
            // spin reaches 1050, so level 2 starts with 50 over.
            data.CurrentExperiencePerScene[0] = 1000 - 2 * FirstBet + 50;
            Host.Tap("SpinButton");
            Host.Wait(12f);
            Assert.Contains("text mJuicePercentage: 90.00%", Host.Show());

            Host.Tap("SpinButton");
            Host.Wait(10f);
            Assert.Contains("text mMessage: LEVEL UP!!!", Host.Show());
            Host.Wait(4f);
            Assert.Contains("text mCurrentLevel: Level 2", Host.Show());

            Assert.Equal(2, data.CurrentLevelPerScene[0]);
            Assert.Equal(50, data.CurrentExperiencePerScene[0]);
            // Reaching level 2 sets MaxBet to 60.
            Assert.Equal(60, data.MaxBet);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ThePoolHandsOutItsLastIdleObjectAndOnlyThenNothing()
        {
            OpenSlot();
            // The pool keeps three idle explosions.
            for (int i = 0; i < 3; i++)
            {
                Assert.NotNull(ObjectPool.Instance.GetObjectForType(PoolableObjectsType.SmallExplosionIceFruits, true));
            }
            // With all three taken, the next request with the same flag returns null.
            Assert.Null(ObjectPool.Instance.GetObjectForType(PoolableObjectsType.SmallExplosionIceFruits, true));
        }

        /// <summary>
        /// Looks for a stop where the strip's next three symbols equal the reel's top, middle and
        /// bottom, wrapping past the end with modulo. For example, on a 20-stop strip, stop 19
        /// reads indices 19, 0 and 1. The rows array needs at least three entries.
        /// </summary>
        static bool StandsOnStrip(SymbolID[] strip, SymbolID[] rows)
        {
            for (int stop = 0; stop < strip.Length; stop++)
            {
                if (strip[stop] == rows[0] && strip[(stop + 1) % strip.Length] == rows[1] && strip[(stop + 2) % strip.Length] == rows[2])
                {
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void WithTooFewCreditsASpinTakesNothingAndOpensTheOutOfCreditPopUp()
        {
            OpenSlot();
            // 149 credit is one short of the opening bet.
            GameDataManager.persData.TotalCredit = FirstBet - 1;

            Host.Tap("SpinButton");
            Host.Wait(1f);
            // Buying coins from the pop-up requests the first consumable product at $0.99, which
            // the console reports refused as not paid.
            Assert.Contains("[store] purchase of " + Purchaser.Instance.KProductIDConsumable[0] + " ($0.99) refused: not paid", ConsoleOf(() => Host.Tap("OutOfCreditBuyCoinsButton")));

            // Credit stays at 149 and no spin runs, so nothing was taken or bought.
            Assert.Equal(FirstBet - 1, GameDataManager.GetTotalCredit());
            Assert.False(SpinButton.ISSpinning);
            Assert.NotNull(Active("OutOfCreditPopUp"));
            Host.Tap("OutOfCreditCancelButton");
            Host.Wait(1f);
            Assert.Null(Active("OutOfCreditPopUp"));
            Assert.True(Active("SpinButton").GetComponent<BoxCollider2D>().enabled);
        }
    }
}
