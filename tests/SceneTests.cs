/*
 * Checks scene parts outside the paying logic. Each test drives one component through taps or
 * direct calls, waits, and reads its animator state, active flag, mesh, audio source or
 * Engine.Errors. State reads the integer "state" parameter of a named object's Animator; the
 * decoration test compares it to 0 or to the range 1 to 3.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SceneTests : HostTest
    {
        static int State(string decoration)
        {
            return Active(decoration).GetComponent<Animator>().GetInteger("state");
        }

        [Fact]
        public void TheSlotAndTheMenuRunForMinutesWithTheirDecorationsOnTheirTimers()
        {
            OpenSlot();
            // Right after the slot opens, the seagull state is 1 to 3. Ten seconds later it is 0,
            // and five more minutes must then pass without errors.
            Assert.InRange(State("Seagull"), 1, 3);
            Host.Wait(10f);
            Assert.Equal(0, State("Seagull"));
            Host.Wait(300f);

            Host.Tap("MenuButton");
            Host.Wait(2f);
            Assert.Equal(0, State("AirBalloon"));
            // The air balloon is at 0 two seconds into the menu and at 1 to 3 after 37 more
            // seconds.
            Host.Wait(37f);
            Assert.InRange(State("AirBalloon"), 1, 3);
            Host.Wait(60f);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheSplashSwitchesItselfOffOnItsTimerAfterTheMenuCutItShort()
        {
            OpenSlot();
            // The splash is captured while still active, so its activeSelf can be read after the
            // menu trip has cut its run short.
            GameObject splash = Active("SplashEffect");
            Host.Tap("MenuButton");
            Host.Wait(2f);
            Host.Tap("Level1Button");
            Host.Wait(4f);
            Assert.False(splash.activeSelf);
        }

        [Fact]
        public void AWinLineBeyondThePlayedLinesSwitchesOffWithItsGlow()
        {
            OpenSlot();
            IG_LineManager lines = Object.FindObjectOfType<IG_LineManager>();
            // Index 14 shows the line named WinLine15. Cutting the enabled lines to 14 leaves it
            // beyond the played ones, so its "Line" child must switch off.
            lines.ShowWinLine(14);
            Host.Wait(1f);
            lines.SetNrOfLinesEnabled(14);
            Host.Wait(1f);
            Assert.False(Active("WinLine15").transform.Find("Line").gameObject.activeSelf);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WaterCentredOnItsOriginRestsAtItsTopLevel()
        {
            Start();
            Host.Wait(2f);
            GameObject water = new GameObject("Water", typeof(MeshFilter));
            Vector3[] vertices = new Vector3[16];
            for (int i = 0; i < vertices.Length; i++)
            {
                // Sixteen vertices form eight columns 0.25 apart, alternating y between 0.5 and
                // -0.5. For example, i = 5 gives (0.5, -0.5, 0).
                vertices[i] = new Vector3(0.25f * (i / 2), i % 2 == 0 ? 0.5f : -0.5f, 0f);
            }
            water.GetComponent<MeshFilter>().mesh.vertices = vertices;
            // With waveSternth at 0, every vertex must still sit at 0.5 or -0.5 after five seconds
            // of the script running.
            water.AddComponent<WaveScript>().waveSternth = 0f;
            Host.Wait(5f);
            Assert.All(water.GetComponent<MeshFilter>().mesh.vertices, v => Assert.Contains(v.y, new[] { 0.5f, -0.5f }));
        }

        [Fact]
        public void TheBackKeyClosesTheOpenPanelOrLeavesForTheMenuAndQuitsFromTheMenu()
        {
            OpenSlot();
            Host.Tap("PaysButton");
            Host.Wait(1f);
            // The first back press closes the paytable and stays in the slot; the second leaves
            // for the menu.
            Host.KeyBack();
            Host.Wait(1f);
            Assert.Null(Active("Paytable"));
            Assert.NotNull(Active("SpinButton"));

            Host.KeyBack();
            Host.Wait(2f);
            Assert.NotNull(Active("MainMenu"));
            Host.Tap("ShoppingButtonMainMenu");
            Host.Wait(1f);
            Host.KeyBack();
            Host.Wait(1f);
            Assert.Null(Active("InAppPurchasePanel"));
            // In the menu, a back press closes the open shop without asking to quit; only a back
            // press on the bare menu sets quitRequested.
            Assert.False(Application.quitRequested);

            Host.KeyBack();
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void MutingStopsTheSoundFocusPausesItAndTheSavedVolumesComeBackAtStart()
        {
            Start();
            Host.Wait(2f);
            AudioSource menuLoop = Active("SoundMainMenuLoop").GetComponent<AudioSource>();
            Assert.True(menuLoop.isPlaying);
            // The mute button toggles: the first tap stops the menu loop and the second starts it
            // again.
            Host.Tap("StopSoundsButtonMainMenu");
            Assert.False(menuLoop.isPlaying);
            Host.Tap("StopSoundsButtonMainMenu");
            Assert.True(menuLoop.isPlaying);

            // Losing focus stops the loop and sets MUTE; regaining focus restores both.
            Host.Execute("focus off");
            Assert.False(menuLoop.isPlaying);
            Assert.True(SoundManager.MUTE);
            Host.Execute("focus on");
            Assert.True(menuLoop.isPlaying);
            Assert.False(SoundManager.MUTE);

            Object.FindObjectOfType<IG_SoundManager>().SetMusicVolume(0.3f);
            Host.Quit();
            Start();
            Host.Wait(1f);
            // The 0.3 music volume set before quitting is read back on both the menu loop and the
            // scene loop.
            Assert.Equal(0.3f, Active("SoundMainMenuLoop").GetComponent<AudioSource>().volume);
            Assert.Equal(0.3f, Active("SoundSceneLoop").GetComponent<AudioSource>().volume);
        }

        [Fact]
        public void ThePerlinPresetHandsItsSettingsToTheTerrainGenerator()
        {
            e2dCurvePerlinPreset preset = new e2dCurvePerlinPreset { octaves = 4, frequencyPerUnit = 0.5f, persistence = 0.25f };
            e2dTerrainGenerator generator = new e2dTerrainGenerator();
            preset.UpdateValues(generator);
            e2dCurvePerlinPreset applied = (e2dCurvePerlinPreset)generator.Perlin.Preset;
            // UpdateValues gives the generator a separate preset object carrying the same octaves,
            // frequency and persistence.
            Assert.NotSame(preset, applied);
            Assert.Equal(new object[] { 4, 0.5f, 0.25f }, new object[] { applied.octaves, applied.frequencyPerUnit, applied.persistence });
        }
    }
}
