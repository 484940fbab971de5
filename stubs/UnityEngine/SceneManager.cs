// Stand-in for Unity's SceneManager: the host registers each scene by name with the code that builds its
// objects; loading one destroys the old scene's objects (except those kept with DontDestroyOnLoad) and
// builds the new one at the end of the frame. LoadSceneAsync reports progress 0.9 and waits there for
// allowSceneActivation.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static Scene active;

        /// <summary>Stand-in only: the host registers a scene and the code that builds its objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            loads.Add(op);
            return op;
        }

        /// <summary>Loads a scene now, as the player does with the first scene.</summary>
        public static void LoadNow(string sceneName)
        {
            foreach (GameObject go in new List<GameObject>(Engine.SceneObjects()))
            {
                if (go.transform.parent == null && !go.keptOnLoad)
                {
                    Engine.DestroyNow(go);
                }
            }
            active = new Scene { name = sceneName };
            Time.timeSinceLevelLoad = 0f;
            Engine.Build(builders[sceneName]);
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = 0.9f;
                }
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadNow(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        internal static void ResetLoads()
        {
            loads.Clear();
            active = new Scene();
        }
    }
}
