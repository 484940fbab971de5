using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the game through the host, as a player would, with its own prefs file.</summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        protected readonly GameHost Host;
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "slot-test-" + Guid.NewGuid() + ".json");

        protected HostTest()
        {
            Host = new GameHost(Output);
        }

        /// <summary>Starts the game; the tester's Facebook session is kept from an earlier launch unless
        /// the test says otherwise.</summary>
        protected void Start(int seed = 1, bool facebookSession = true)
        {
            // Each start is a new run of the game: the store connection the purchaser keeps in its
            // statics is made again, as it is at every launch.
            foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            {
                typeof(Purchaser).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
            Host.Start(PrefsFile, seed, "Tester", facebookSession);
            // A returning player's daily reward: a new player's first one comes five seconds of the
            // real clock in, however much game time the test runs.
            if (GameDataManager.persData.DailyReward.rewardDay < 0)
            {
                GameDataManager.persData.DailyReward.rewardDay = 0;
            }
        }

        /// <summary>Starts the game, waits for the main menu and opens the first slot from it.</summary>
        protected void OpenSlot(int seed = 1)
        {
            Start(seed);
            Host.Wait(2f);
            Assert.True(Host.Tap("Level1Button"));
            Host.Wait(2f);
        }

        protected static GameObject Active(string name)
        {
            return GameObject.Find(name);
        }

        public void Dispose()
        {
            Engine.Reset();
            File.Delete(PrefsFile);
        }
    }
}
