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
            Unity3dAzure.AppServices.MobileServiceClient.ResetServer();
        }

        static void ResetStatic(Type type, string field, object value)
        {
            type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>Starts the game; the tester's Facebook session is kept from an earlier launch unless
        /// the test says otherwise.</summary>
        protected void Start(int seed = 1, bool facebookSession = true)
        {
            // Each start is a new run of the game: what the game keeps in statics (the store connection,
            // the wins not yet sent to the server, the queued modals, the spin under way) starts anew,
            // as at every launch.
            ResetStatic(typeof(Purchaser), "m_StoreController", null);
            ResetStatic(typeof(Purchaser), "m_StoreExtensionProvider", null);
            ResetStatic(typeof(StatisticsManager), "playerWonAmount", 0);
            ResetStatic(typeof(StatisticsManager), "sentWinAmount", 0);
            UpdatePlayerScore.lastDisplayedScore = null;
            ResetStatic(typeof(ModalaDialogController), "messageQue", new System.Collections.Generic.Dictionary<ModalaDialogController.ModalType, IModalPannel>());
            ResetStatic(typeof(SpinButton), "isSpinning", false);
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

        /// <summary>What the stand-ins print to the console while action runs.</summary>
        protected static string ConsoleOf(Action action)
        {
            StringWriter console = new StringWriter();
            TextWriter standard = Console.Out;
            Console.SetOut(console);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(standard);
            }
            return console.ToString();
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
