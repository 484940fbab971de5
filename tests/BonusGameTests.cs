using GamesClasses;
using UnityEngine;
using Xunit;
using static GamesClasses.SymbolID;

namespace Tests
{
    /// <summary>
    /// A spin with three bonus symbols on its middle line opens the treasure hunt. The dice come from
    /// the seeded generator, so each seed plays its own hunt: seed 1 reaches the final multiplier on
    /// its third roll, seed 9 lands the fish on a jellyfish first.
    /// </summary>
    public class BonusGameTests : HostTest
    {
        BonusGamePayout EnterBonusGame(int seed, bool tutorialShown)
        {
            OpenSlot(seed);
            GameDataManager.persData.BonusSceneTutorialShown = tutorialShown;
            GReelsController.Instance.mReelsPayout.gameSymbolsID = PayoutTests.MiddleRow(REEL_BONUS1, REEL_BONUS1, REEL_BONUS1, REEL_9, REEL_10);
            GReelsController.Instance.EndSpin();
            Host.Wait(10f);
            Assert.NotNull(Active("BonusGame(Clone)"));
            return BonusGamePayout.Instance;
        }

        void Roll()
        {
            Host.Tap("RollTheDiceButton");
            Host.Wait(8f);
        }

        [Fact]
        public void AHuntPlayedToItsEndPutsItsWinOnTheCreditsAndReturnsToTheSlot()
        {
            BonusGamePayout payout = EnterBonusGame(1, true);
            int credits = GameDataManager.GetTotalCredit();
            for (int roll = 0; roll < 20 && !payout.IsSharkCachingFish() && !payout.IsFishOnTheLastMultiplier(); roll++)
            {
                Roll();
            }
            int won = payout.CurentSesionWinAmount;
            Assert.True(payout.IsFishOnTheLastMultiplier());
            Host.Wait(3f);
            Assert.Contains("text WinAmount: You Won / " + won + " coins!", Host.Show());
            Assert.Contains("text BonusTotalCoins: X" + won, Host.Show());

            Host.Wait(8f);
            Assert.Null(Active("BonusGame(Clone)"));
            Assert.NotNull(Active("SpinButton"));
            Assert.Equal(credits + won, GameDataManager.GetTotalCredit());
            Assert.Contains("Bonus Game Win</size> / <size=2.5>" + won + " Coins", Host.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AJellyfishStunsTheFishThatLandsOnItAndAHeartHealsIt()
        {
            BonusGamePayout payout = EnterBonusGame(9, true);
            Roll();
            Assert.Equal(BonusGamePayout.Traps.Meduza, payout.getTrapOnPostion(payout.ClownFishPosition));
            Assert.True(payout.FishSkypsADiceRoll);
            Assert.True(Active("ClownFish").transform.Find("dyziiParticleSystem").gameObject.activeSelf);
            Assert.True(Active("PowerUpHealth").GetComponent<GButton>().IsActive());

            Host.Tap("PowerUpHealth");
            Assert.Equal(2, GameDataManager.persData.NrOfFirstAids);
            Assert.False(payout.FishSkypsADiceRoll);
            Host.Wait(4f);
            Assert.False(Active("ClownFish").transform.Find("dyziiParticleSystem").gameObject.activeSelf);
        }

        [Fact]
        public void BombsPlantedOnTheStepsStunTheFishAndTheSharkThatLandOnThem()
        {
            BonusGamePayout payout = EnterBonusGame(1, true);
            PersistentData data = GameDataManager.persData;
            data.NrOfBomsbs = 20;
            Roll();
            int planted = 0;
            for (int step = payout.SharkPostion + 1; step < global::Host.Scenes.BonusSteps; step++)
            {
                if (step != payout.ClownFishPosition && Host.Tap("Multiplier" + step))
                {
                    planted++;
                }
            }
            Assert.Equal(20 - planted, data.NrOfBomsbs);
            Assert.Equal(BonusGamePayout.Traps.Bomb, payout.getTrapOnPostion(global::Host.Scenes.BonusSteps - 1));

            Roll();
            Assert.True(payout.FishSkypsADiceRoll);
            Assert.True(payout.SharkSkypsADiceRoll);
            Assert.Null(Active("Multiplier" + payout.SharkPostion).transform.Find("BombTrap(Clone)"));
            Assert.Contains("text messageText: Ohh...Your plot backfired.", Host.Show());
            Assert.Empty(Engine.Errors);
        }
    
        [Fact]
        public void TheFirstHuntWalksThroughTheTutorialAndLaterOnesSkipIt()
        {
            BonusGamePayout payout = EnterBonusGame(1, false);
            Assert.True(BonusTutorialController.IsTutorialOn);
            Assert.NotNull(Active("WelcomePannel"));
            Assert.False(Active("BuyPowerUpsButton").GetComponent<BoxCollider2D>().enabled);

            Host.Tap("RollTheDiceButton");
            Host.Wait(3f);
            Assert.NotNull(Active("DicesTrownPannel"));
            Host.Tap("BonusTutorialController");
            Host.Wait(8f);
            Assert.NotNull(Active("MultiplierCollectedPannel"));
            Host.Tap("BonusTutorialController");
            Assert.NotNull(Active("PlantBombsPannel"));
            Assert.True(Host.Tap("Multiplier" + (payout.ClownFishPosition + 1)));
            Assert.Equal(2, GameDataManager.persData.NrOfBomsbs);

            Host.Tap("RollTheDiceButton");
            Host.Wait(3f);
            Assert.NotNull(Active("ThatsItPannel"));
            Host.Tap("BonusTutorialController");
            Host.Wait(8f);
            Assert.False(BonusTutorialController.IsTutorialOn);
            Assert.Null(Active("BonusTutorialController"));
            Assert.Empty(Engine.Errors);

            Host.Quit();
            Start();
            Host.Wait(2f);
            Assert.True(Singleton<GameDataManager>.Instance.HasBonusSceneTutorialBeenShown());
        }
    }
}
