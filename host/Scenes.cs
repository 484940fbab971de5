// The scenes of the game, built in code: the objects and components that the game's scripts use,
// wired as the scene files would wire them.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.RegisterScene(GameHost.LoaderScene, BuildLoader);
            SceneManager.RegisterScene("Sandy_beach_travel_1", BuildSlot);
        }

        static GameObject MainCamera()
        {
            GameObject camera = new GameObject("Main Camera", typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            return camera;
        }

        static void BuildLoader()
        {
            MainCamera();
            new GameObject("MainSceneLoader", typeof(MainSceneLoader));
        }

        static void BuildSlot()
        {
            MainCamera();
        }
    }
}
