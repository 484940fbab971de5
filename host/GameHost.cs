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
        /// Facebook player's name and whether a session is kept from an earlier launch, then the loader scene.</summary>
        public void Start(string prefsFile, int seed, string player, bool facebookSession = false)
        {
            Engine.Reset();
            PlayerPrefs.FilePath = prefsFile;
            UnityEngine.Random.InitState(seed);
            Facebook.Unity.FB.LocalPlayerName = player;
            Facebook.Unity.FB.Launch(facebookSession);
            Application.quitRequested = false;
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
                case "focus":
                    // The phone's focus: another app in front (off) or the game back (on).
                    Engine.Broadcast("OnApplicationFocus", argument == "on");
                    Engine.Frame(FrameTime);
                    break;
                case "friends":
                    // The friends the player picks in the next invite dialog.
                    Facebook.Unity.FB.FriendsToInvite.Clear();
                    Facebook.Unity.FB.FriendsToInvite.AddRange(argument.Split(','));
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
            UnityEngine.UI.Button button = target.GetComponent<UnityEngine.UI.Button>();
            if (button != null)
            {
                // A UI button is clicked by the engine's event system, which runs what the scene wires to it.
                if (button.interactable)
                {
                    button.onClick.Invoke();
                }
                Engine.Frame(FrameTime);
                return true;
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
            foreach (TMPro.TextMeshPro label in UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshPro>())
            {
                AppendText(text, label.name, label.text);
            }
            foreach (UnityEngine.UI.Text label in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                AppendText(text, label.name, label.text);
            }
            if (SceneManager.GetActiveScene().name != LoaderScene)
            {
                AppendState(text);
            }
            return text.ToString();
        }

        static void AppendText(StringBuilder text, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                text.AppendLine("text " + name + ": " + value.Replace("\n", " / "));
            }
        }

        /// <summary>The game's state: credits, bet, the symbols on the reels, free spins and level, and the
        /// bonus board while it is open.</summary>
        static void AppendState(StringBuilder text)
        {
            PersistentData data = GameDataManager.persData;
            text.AppendLine("credits: " + GameDataManager.GetTotalCredit() + "  bet: " + data.CurentBet + " x " + data.NrOfLines
                + " lines  free spins: " + data.FreeSpins + "  level: " + Singleton<ExperienceManager>.Instance.GetCurentLevelPerChosenScene()
                + "  sound: " + (SoundManager.MUTE ? "off" : "on"));
            GReelsController reels = UnityEngine.Object.FindObjectOfType<GReelsController>();
            if (reels != null && reels.mReelsPayout.gameSymbolsID != null)
            {
                for (int row = 0; row < GReelsController.mNumberOfRows; row++)
                {
                    StringBuilder line = new StringBuilder("reels row " + (row + 1) + ":");
                    foreach (GamesClasses.SymbolID[] reel in reels.mReelsPayout.gameSymbolsID)
                    {
                        line.Append(" " + reel[row]);
                    }
                    text.AppendLine(line.ToString());
                }
                text.AppendLine("last spin won: " + GamesClasses.ReelsPayout.getLastSpinWinAmount());
            }
            StringBuilder playing = new StringBuilder();
            foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying)
                {
                    playing.Append(" " + source.name);
                }
            }
            text.AppendLine("playing:" + playing);
            StringBuilder decorations = new StringBuilder();
            foreach (GameObject decoration in GameObject.FindGameObjectsWithTag("Decoration"))
            {
                decorations.Append(" " + decoration.name + " " + decoration.GetComponent<Animator>().GetInteger("state"));
            }
            if (decorations.Length > 0)
            {
                text.AppendLine("decorations (state):" + decorations);
            }
            if (UnityEngine.Object.FindObjectOfType<BonusSceneController>() != null)
            {
                BonusGamePayout payout = Singleton<BonusGamePayout>.Instance;
                text.AppendLine("bonus: fish on step " + payout.ClownFishPosition + "  shark on step " + payout.SharkPostion + "  won " + payout.CurentSesionWinAmount
                    + (BonusTutorialController.IsTutorialOn ? "  tutorial: " + BonusTutorialController.tutorialStage : string.Empty));
            }
        }
    }
}
