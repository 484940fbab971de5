/*
 * Checks slot levels and unlocking. The second slot refuses entry while locked, and reaching level
 * 10 in the first slot unlocks it for good. Each slot keeps its own experience, and hints and win
 * messages still behave after a change of slot. Progress is forced by writing into
 * GameDataManager.persData before a spin. The scene name, screen text and saved fields are then
 * read back, sometimes after a quit and restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class LevelTests : HostTest
    {
        [Fact]
        public void ReachingTheUnlockLevelOpensTheNextSlotWhichWasLockedBefore()
        {
            OpenSlot();
            PersistentData data = GameDataManager.persData;
            Host.Tap("MenuButton");
            Host.Wait(2f);
            Host.Tap("Level2Button");
            Host.Wait(1f);
            Assert.Contains("This slot is locked.", Host.Show());
            // Tapping the locked slot shows the message but leaves the first slot's scene active.
            Assert.Equal("Sandy_beach_travel_1", SceneManager.GetActiveScene().name);
            Host.Tap("CloseFastPurchasesButton");
            Host.Tap("Level1Button");
            Host.Wait(2f);

            // Index 0 is the first slot. Level 9 with 150 experience short of 9000 means one
            // spin's 150 experience, the amount seen in EachSlotEarnsItsOwnExperience, reaches the
            // threshold. The unlock message and the cleared LockedScene2 confirm it.
            data.CurrentLevelPerScene[0] = 9;
            data.CurrentExperiencePerScene[0] = 9000 - 150;
            Host.Tap("SpinButton");
            Host.Wait(10f);
            Assert.Contains("YOU HAVE UNLOCKED / A NEW SLOT!!!", Host.Show());
            Assert.False(data.LockedScene2);
            Host.Wait(8f);

            Assert.NotNull(Active("MainMenu"));
            Assert.True(Active("Level2Button").GetComponent<GButton>().IsActive());
            Host.Tap("Level2Button");
            Host.Wait(2f);
            Assert.Equal("Sandy_beach_travel_2", SceneManager.GetActiveScene().name);
            // Entering from the menu records VacationHouse as the chosen scene.
            Assert.Equal(GameScenes.VacationHouse, ExperienceManager.Instance.ChosenFromMenuScene);
            Assert.Empty(Engine.Errors);

            // Quitting and starting again shows the unlock and the new level of 10 were saved, not
            // only held in memory.
            Host.Quit();
            Start();
            Host.Wait(2f);
            Assert.True(Active("Level2Button").GetComponent<GButton>().IsActive());
            Assert.Equal(10, GameDataManager.persData.CurrentLevelPerScene[0]);
        }

        [Fact]
        public void AfterASlotChangeOnlyTheNewSlotCelebratesABonusWin()
        {
            Start();
            // Clearing the saved lock flag directly opens the second slot without playing up to
            // level 10.
            GameDataManager.persData.LockedScene2 = false;
            Host.Wait(2f);
            Host.Tap("Level1Button");
            Host.Wait(2f);
            Host.Tap("MenuButton");
            Host.Wait(2f);
            // From the first slot's menu, one tap loads the second slot's scene and the next
            // enters it, as EachSlotEarnsItsOwnExperience also shows.
            Host.Tap("Level2Button");
            Host.Wait(2f);
            Host.Tap("Level2Button");
            Host.Wait(2f);

            // As the reels do when a bonus game's win comes back to them.
            System.IO.StringWriter log = new System.IO.StringWriter();
            // Debug output is redirected only around the event trigger, so the log holds just what
            // that win event wrote. The "Awesome!" message must show, but nothing in the log may
            // name BigWinController.
            Debug.Output = log;
            EventManager.TriggerEvent(EventsInGame.WinFromFeatureGameEvent);
            Debug.Output = System.Console.Error;
            Assert.Contains("text mMessage: Awesome!", Host.Show());
            Assert.DoesNotContain("BigWinController", log.ToString());
        }

        [Fact]
        public void AHintCutShortByTheMenuDoesNotKeepTheNextHintsFromShowing()
        {
            OpenSlot();
            Host.Wait(5f);
            // Sets the credit to 155, five above the opening bet of 150. The bet is then raised
            // and the menu opened straight away, cutting that moment short; the level hint must
            // still appear on return.
            GameDataManager.persData.TotalCredit = 10 * 15 + 5;
            Host.Tap("BetPlusButton");
            Host.Tap("MenuButton");
            Host.Wait(2f);
            Host.Tap("Level1Button");
            Host.Wait(4f);
            Assert.Contains("text messageText: Reach Level 10 to unlock Vacation House Slot!", Host.Show());
        }

        [Fact]
        public void EachSlotEarnsItsOwnExperience()
        {
            Start();
            GameDataManager.persData.LockedScene2 = false;
            Host.Wait(2f);
            Host.Tap("Level2Button");
            Host.Wait(2f);
            Assert.Equal("Sandy_beach_travel_2", SceneManager.GetActiveScene().name);
            Host.Tap("Level2Button");
            Host.Wait(2f);
            Host.Tap("SpinButton");
            Host.Wait(10f);
            // One spin in the second slot adds its 150 experience only at index 1; index 0 stays
            // at 0.
            Assert.Equal(0, GameDataManager.persData.CurrentExperiencePerScene[0]);
            Assert.Equal(150, GameDataManager.persData.CurrentExperiencePerScene[1]);

            Host.Tap("MenuButton");
            Host.Wait(2f);
            Host.Tap("Level1Button");
            Host.Wait(2f);
            Assert.Equal("Sandy_beach_travel_1", SceneManager.GetActiveScene().name);
            Host.Tap("Level1Button");
            Host.Wait(2f);
            // The first slot's bar reads 0.00% because its own experience is still zero.
            Assert.Contains("text mJuicePercentage: 0.00%", Host.Show());
            Host.Tap("SpinButton");
            Host.Wait(10f);
            // After a spin in each slot, both indexes hold 150.
            Assert.Equal(150, GameDataManager.persData.CurrentExperiencePerScene[0]);
            Assert.Equal(150, GameDataManager.persData.CurrentExperiencePerScene[1]);
        }
    }
}
