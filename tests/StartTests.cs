/*
 * Checks that startup opens the Loader scene with a MainSceneLoader, and that after Host.Wait(2f)
 * the beach scene is active, the loader object is gone and Engine.Errors is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class StartTests : HostTest
    {
        [Fact]
        public void MainSceneLoaderLoadsTheBeachSlotThroughTheLoadingScene()
        {
            Start();
            Assert.Equal("Loader", SceneManager.GetActiveScene().name);
            Assert.NotNull(Object.FindObjectOfType<MainSceneLoader>());

            Host.Wait(2f);

            Assert.Equal("Sandy_beach_travel_1", SceneManager.GetActiveScene().name);
            Assert.Null(Object.FindObjectOfType<MainSceneLoader>());
            Assert.Empty(Engine.Errors);
        }
    }
}
