// The host plays Unity's part: it registers the scenes, loads the first one, runs frames of 1/60 s and
// feeds the player's commands (tap, wait, key back, show, quit) to the game through Input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public class GameHost
    {
        public const float FrameTime = 1f / 60f;
        public const string LoaderScene = "Loader";

        readonly TextWriter output;

        public GameHost(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>Starts the game as the player does: a fresh engine, the prefs file, the seed, the
        /// signed-in player's name, then the loader scene.</summary>
        public void Start(string prefsFile, int seed, string player)
        {
            Engine.Reset();
            PlayerPrefs.FilePath = prefsFile;
            UnityEngine.Random.InitState(seed);
            Facebook.Unity.FB.LocalPlayerName = player;
            Scenes.Register();
            SceneManager.LoadNow(LoaderScene);
        }

        /// <summary>Runs one command line; false once the game should end.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "tap":
                    Tap(argument);
                    break;
                case "wait":
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    if (argument == "back")
                    {
                        KeyBack();
                    }
                    else
                    {
                        output.WriteLine("unknown key: " + argument);
                    }
                    break;
                case "show":
                    output.Write(Show());
                    break;
                case "quit":
                    Quit();
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        public void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(FrameTime);
            }
        }

        /// <summary>Presses and releases the mouse over the active object named name.</summary>
        public bool Tap(string name)
        {
            GameObject target = GameObject.Find(name);
            Camera camera = Camera.main;
            if (target == null || camera == null)
            {
                output.WriteLine("nothing to tap named " + name);
                return false;
            }
            Collider2D collider = target.GetComponent<Collider2D>();
            Vector3 point = collider != null ? collider.bounds.center : target.transform.position;
            Input.mousePosition = camera.WorldToScreenPoint(point);
            Input.SetMouseButton(0, true);
            Engine.Frame(FrameTime);
            Input.SetMouseButton(0, false);
            Engine.Frame(FrameTime);
            return true;
        }

        public void KeyBack()
        {
            Input.SetKey(KeyCode.Escape, true);
            Engine.Frame(FrameTime);
            Input.SetKey(KeyCode.Escape, false);
            Engine.Frame(FrameTime);
        }

        public void Quit()
        {
            Engine.Broadcast("OnApplicationQuit", null);
        }

        /// <summary>The screen as text: the active scene, then each active text with its object's name.</summary>
        public string Show()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("scene: " + SceneManager.GetActiveScene().name);
            return text.ToString();
        }
    }
}
