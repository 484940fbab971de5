using System;
using System.IO;
using Host;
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

        protected void Start(int seed = 1)
        {
            Host.Start(PrefsFile, seed, "Tester");
        }

        public void Dispose()
        {
            File.Delete(PrefsFile);
        }
    }
}
