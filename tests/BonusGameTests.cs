/*
 * Plays the bonus treasure hunt through the host. Each case opens the hunt from a rigged spin and
 * rolls dice chosen through the seed. It then checks the payout's state, the board's objects and
 * texts, the credits, the tutorial flag and the engine's error list.
 */
using GamesClasses;
using UnityEngine;
using Xunit;
using static GamesClasses.SymbolID;

namespace Tests
{
    /// <summary>
    /// A spin with three bonus symbols on its middle line opens the treasure hunt. The payout draws the
    /// fish's dice and then the shark's from the seeded generator as the mermaid blows them, so each
    /// roll here seeds it with a seed whose first two draws are the dice the case needs.
    /// </summary>
    public class BonusGameTests : HostTest
    {
        /// <summary>Opens the hunt; the board's prefab lacks the children at the paths given.</summary>
        BonusGamePayout EnterBonusGame(bool tutorialShown, params string[] missingChildren)
        {
            OpenSlot();
            foreach (string child in missingChildren)
            {
                // The child still exists, but under the name Missing, so lookups by its old path
                // find nothing. The rename is made on the prefab before the spin clones it into
                // the hunt.
                GameSceneTransitions.Instance.bonusGamePrefab.transform.Find(child).name = "Missing";
            }
            GameDataManager.persData.BonusSceneTutorialShown = tutorialShown;
            // Three bonus symbols start the middle line, followed by two other symbols. EndSpin
            // then pays this board without a real spin, and the ten-second wait lets the hunt
            // open.
            GReelsController.Instance.mReelsPayout.gameSymbolsID = PayoutTests.MiddleRow(REEL_BONUS1, REEL_BONUS1, REEL_BONUS1, REEL_9, REEL_10);
            GReelsController.Instance.EndSpin();
            Host.Wait(10f);
            Assert.NotNull(Active("BonusGame(Clone)"));
            return BonusGamePayout.Instance;
        }

        /// <summary>
        /// Tries seeds from 0 up until the first two Random.Range(1, 7) draws give fish and then
        /// shark. The loop ends only on a match, so both values must lie in 1 to 6.
        /// </summary>
        static void SeedDice(int fish, int shark)
        {
            for (int seed = 0; ; seed++)
            {
                Random.InitState(seed);
                if (Random.Range(1, 7) == fish && Random.Range(1, 7) == shark)
                {
                    // Reseeding rewinds the generator, since the check above used up the two draws
                    // the payout is to make.
                    Random.InitState(seed);
                    return;
                }
            }
        }

        /// <summary>
        /// The default eight seconds let both moves finish. Callers pass a shorter wait to look at
        /// the board mid-turn, or a longer one for the hunt's end.
        /// </summary>
        void Roll(int fish, int shark, float wait = 8f)
        {
            SeedDice(fish, shark);
            Host.Tap("RollTheDiceButton");
            Host.Wait(wait);
        }

        [Fact]
        public void AHuntPlayedToItsEndPutsItsWinOnTheCreditsAndReturnsToTheSlot()
        {
            BonusGamePayout payout = EnterBonusGame(true);
            int credits = GameDataManager.GetTotalCredit();
            // Two sixes for the fish against ones for the shark carry the fish to the last
            // multiplier. The win is therefore the multiplier at index 7 plus the big multiplier,
            // times 10.
            Roll(6, 1);
            Roll(6, 1);
            int won = payout.CurentSesionWinAmount;
            Assert.True(payout.IsFishOnTheLastMultiplier());
            Assert.Equal((payout.curBonusMultipliers[7] + payout.CurBigMultiplier) * 10, won);
            Host.Wait(3f);
            Assert.Contains("text WinAmount: You Won / " + won + " coins!", Host.Show());
            Assert.Contains("text BonusTotalCoins: X" + won, Host.Show());

            // After the hunt closes, the credits held before the first roll have grown by exactly
            // the hunt's win, and the slot repeats the win in its own message.
            Host.Wait(8f);
            Assert.Null(Active("BonusGame(Clone)"));
            Assert.NotNull(Active("SpinButton"));
            Assert.Equal(credits + won, GameDataManager.GetTotalCredit());
            Assert.Contains("Bonus Game Win</size> / <size=2.5>" + won + " Coins", Host.Show());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StepsWithoutTheirBubblesStillCountTheWinAndEndTheHunt()
        {
            BonusGamePayout payout = EnterBonusGame(true, "Multiplier7/Bubble", "FinalMultiplier/SoapBubleFlickering");
            Roll(6, 1);
            Assert.Contains("text BonusTotalCoins: X" + payout.CurentSesionWinAmount, Host.Show());
            // The second six reaches the end of the board, where the renamed bubbles sit. The
            // 19-second wait lets the closing run, and it must end the hunt without logging an
            // error.
            Roll(6, 1, 19f);
            Assert.Null(Active("BonusGame(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheSharkThatReachesTheFishEndsTheHunt()
        {
            BonusGamePayout payout = EnterBonusGame(true);
            // A one for the fish and a three for the shark bring the shark to the fish, which ends
            // the hunt with the win so far.
            Roll(1, 3);
            Assert.True(payout.IsSharkCachingFish());
            Assert.Contains("text WinAmount: You Won / " + payout.CurentSesionWinAmount + " coins!", Host.Show());
            Host.Wait(6f);
            Assert.Null(Active("BonusGame(Clone)"));
        }

        [Fact]
        public void AJellyfishStunsTheFishThatLandsOnItAndAHeartHealsIt()
        {
            BonusGamePayout payout = EnterBonusGame(true);
            // The fish starts on step 1, so a roll of jellyfish - 1 lands it on the first
            // jellyfish from step 2 on. That roll must be 6 or less for the seed search to find
            // it.
            int jellyfish = 2;
            while (payout.getTrapOnPostion(jellyfish) != BonusGamePayout.Traps.Meduza)
            {
                jellyfish++;
            }
            Roll(jellyfish - 1, 1);
            Assert.True(payout.FishSkypsADiceRoll);
            Assert.True(Active("ClownFish").transform.Find("dyziiParticleSystem").gameObject.activeSelf);
            // The stunned fish is set to skip its next roll, shows its stun particles, and the
            // health power-up button becomes active.
            Assert.True(Active("PowerUpHealth").GetComponent<GButton>().IsActive());

            // Using the power-up leaves 2 first aids and lifts the skip, and the stun particles go
            // out within the four seconds that follow.
            Host.Tap("PowerUpHealth");
            Assert.Equal(2, GameDataManager.persData.NrOfFirstAids);
            Assert.False(payout.FishSkypsADiceRoll);
            Host.Wait(4f);
            Assert.False(Active("ClownFish").transform.Find("dyziiParticleSystem").gameObject.activeSelf);
        }

        [Fact]
        public void BombsPlantedOnTheStepsStunTheFishAndTheSharkThatLandOnThem()
        {
            BonusGamePayout payout = EnterBonusGame(true);
            PersistentData data = GameDataManager.persData;
            data.NrOfBomsbs = 20;
            // Finds the first roll from 2 up whose landing step has no trap, so the fish stands on
            // a bare step while the bombs are planted.
            int fishDice = 2;
            while (payout.getTrapOnPostion(1 + fishDice) != BonusGamePayout.Traps.None)
            {
                fishDice++;
            }
            Roll(fishDice, 1);
            int planted = 0;
            // Taps every step past the shark except the fish's. The bombs spent must equal the
            // number of taps that returned true, so each successful tap plants exactly one bomb.
            for (int step = payout.SharkPostion + 1; step < global::Host.Scenes.BonusSteps; step++)
            {
                if (step != payout.ClownFishPosition && Host.Tap("Multiplier" + step))
                {
                    planted++;
                }
            }
            Assert.Equal(20 - planted, data.NrOfBomsbs);
            Assert.Equal(BonusGamePayout.Traps.Bomb, payout.getTrapOnPostion(global::Host.Scenes.BonusSteps - 1));

            // A one each moves both pieces a step onward onto planted bombs, so both skip their
            // next roll, and the bomb on the shark's new step is used up.
            Roll(1, 1);
            Assert.True(payout.FishSkypsADiceRoll);
            Assert.True(payout.SharkSkypsADiceRoll);
            Assert.Null(Active("Multiplier" + payout.SharkPostion).transform.Find("BombTrap(Clone)"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheFirstHuntWalksThroughTheTutorialAndLaterOnesSkipIt()
        {
            BonusGamePayout payout = EnterBonusGame(false);
            Assert.True(BonusTutorialController.IsTutorialOn);
            Assert.NotNull(Active("WelcomePannel"));
            Assert.False(Active("BuyPowerUpsButton").GetComponent<BoxCollider2D>().enabled);

            // The three-second wait stops while the tutorial's dice panel is up. Tapping the
            // controller passes to the next panel, and the turn finishes in the following eight
            // seconds.
            Roll(2, 1, 3f);
            Assert.NotNull(Active("DicesTrownPannel"));
            Host.Tap("BonusTutorialController");
            Host.Wait(8f);
            Assert.NotNull(Active("MultiplierCollectedPannel"));
            Host.Tap("BonusTutorialController");
            Assert.NotNull(Active("PlantBombsPannel"));
            // The tutorial's bomb goes on the step just ahead of the fish, and planting it leaves
            // 2 bombs.
            Assert.True(Host.Tap("Multiplier" + (payout.ClownFishPosition + 1)));
            Assert.Equal(2, GameDataManager.persData.NrOfBomsbs);

            Roll(2, 1, 3f);
            Assert.NotNull(Active("ThatsItPannel"));
            Host.Tap("BonusTutorialController");
            Host.Wait(8f);
            Assert.False(BonusTutorialController.IsTutorialOn);
            Assert.Null(Active("BonusTutorialController"));
            Assert.Empty(Engine.Errors);

            // The new start reuses this test's prefs file, so the shown flag read after it must
            // have been saved by the first run.
            Host.Quit();
            Start();
            Host.Wait(2f);
            Assert.True(Singleton<GameDataManager>.Instance.HasBonusSceneTutorialBeenShown());
        }
    }
}
