/*
 * Checks what is saved across launches: the mute setting and credit survive a restart, and a fresh
 * save keeps the second and third slot buttons inactive.
 */
using Xunit;

namespace Tests
{
    public class SavedProgressTests : HostTest
    {
        [Fact]
        public void TheSoundSettingAndTheCreditsSurviveARestart()
        {
            Start();
            Host.Wait(2f);
            Assert.False(SoundManager.MUTE);
            Host.Tap("StopSoundsButtonMainMenu");
            // 500 added to the starting 10000 gives the 10500 read after the restart.
            GameDataManager.ChangeCreditAmount(500, true);
            Host.Quit();

            Start();
            Host.Wait(2f);
            Assert.True(SoundManager.MUTE);
            // Mute is checked in both the sound manager's flag and the saved data.
            Assert.True(GameDataManager.persData.IsMute);
            Assert.Equal(10500, GameDataManager.GetTotalCredit());
            Assert.Contains("sound: off", Host.Show());
        }

        [Fact]
        public void ANewPlayerStartsWithTheLaterSlotsLocked()
        {
            Start();
            Host.Wait(2f);
            Assert.True(GameDataManager.persData.LockedScene2);
            Assert.True(Active("Level1Button").GetComponent<GButton>().IsActive());
            Assert.False(Active("Level2Button").GetComponent<GButton>().IsActive());
            Assert.False(Active("Level3Button").GetComponent<GButton>().IsActive());
        }
    }
}
