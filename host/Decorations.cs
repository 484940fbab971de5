// The scenes' decorations and layout, built in code: the background creatures and props with the clip
// events their animations end in, the scripts that place things by the screen's edges, the camera
// scripts, the sound settings, the lines display, the back key and the helpers the scene carries.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>A background decoration whose animation clips of the given states end in EndOfAnimation.</summary>
        static T Decoration<T>(GameObject parent, string name, params int[] clipStates) where T : Component
        {
            // Decorations carry the "Decoration" tag. GameHost.Show finds objects by that tag and
            // reads the integer "state" from each one's Animator, so every decoration needs the
            // animator that Animated adds here.
            GameObject go = Child(parent, name, typeof(SpriteRenderer));
            go.tag = "Decoration";
            go.GetComponent<SpriteRenderer>().sprite = BlankSprite();
            Animator animator = Animated(go);
            // Each listed state gets a clip ending in EndOfAnimation. A decoration built with no
            // states, such as Bra or PalmTree, gets no clip events.
            foreach (int state in clipStates)
            {
                animator.OnParameter("state", state, 10f, "EndOfAnimation", null);
            }
            return go.AddComponent<T>();
        }

        /// <summary>A row of two icons, kept together by a screen edge; the outer two give its width.</summary>
        static T IconRow<T>(GameObject parent, string name) where T : Component
        {
            // Icon2 sits one unit right of Icon1. GetComponentsInChildren searches depth first, so
            // index 0 is Icon1's sprite and index 1 is Icon2's, giving the row's left and right
            // ends.
            GameObject row = Child(parent, name);
            Sprited(Child(row, "Icon1"));
            Sprited(Child(row, "Icon2")).transform.localPosition = Vector3.right;
            T layout = row.AddComponent<T>();
            Set(layout, "leftestSprite", row.GetComponentsInChildren<SpriteRenderer>()[0]);
            Set(layout, "rightestSprite", row.GetComponentsInChildren<SpriteRenderer>()[1]);
            return layout;
        }

        /// <summary>
        /// Hangs a blank sprite on a child named "Sprite" but returns the object passed in. Callers
        /// therefore keep working on, and refer to, the parent.
        /// </summary>
        static GameObject Sprited(GameObject go)
        {
            Add<SpriteRenderer>(go, "Sprite").sprite = BlankSprite();
            return go;
        }

        /// <summary>A strip of water: the mesh's vertices go top and bottom, column by column.</summary>
        static void Wave(GameObject parent)
        {
            GameObject go = Child(parent, "Wave", typeof(MeshFilter));
            // 80 vertices form 40 columns. Integer division i / 2 gives the column at 0.25
            // spacing, and even i is the top (y = 1) while odd i is the bottom (y = 0). For
            // example, i = 5 gives (0.5, 0, 0), and the last column is at x = 39 * 0.25 = 9.75.
            Vector3[] vertices = new Vector3[80];
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i] = new Vector3(0.25f * (i / 2), i % 2 == 0 ? 1f : 0f, 0f);
            }
            go.GetComponent<MeshFilter>().mesh.vertices = vertices;
            go.AddComponent<WaveScript>().waveType = WaveScript.GenerateWavesTyte.RANDOM;
        }

        static void BuildDecorations(GameObject menu, GameObject gameScene, GameSceneTransitions transitions)
        {
            // The main camera is fetched once and shared by every layout script below.
            Camera camera = UnityEngine.Camera.main;
            GameObject menuBack = Child(menu, "MenuDecorations");
            Decoration<BackgroundAirBalloon>(menuBack, "AirBalloon", 1, 2, 3);
            Decoration<BackgroundShip>(menuBack, "Ship", 1, 2).gameObject.AddComponent<LayerOrder>();
            GameObject back = Child(gameScene, "Decorations");
            Decoration<BackgroundSeagull>(back, "Seagull", 1, 2, 3);
            Decoration<BackgroundBra>(back, "Bra");
            Decoration<PalmTree>(back, "PalmTree");
            Decoration<PalmTreeRight>(back, "PalmTreeRight");
            // The background fish roams x from -8 to 8 and y from -4 to 4, with run times of 5 to
            // 10 seconds. It is also the target the perspective camera follows further down.
            BezierClownFish fish = Add<BezierClownFish>(back, "SwimmingClownFish");
            fish.minRangeX = -8f;
            fish.maxRangeX = 8f;
            fish.minRangeY = -4f;
            fish.maxRangeY = 4f;
            fish.minRangeRunningTime = 5f;
            fish.maxRangeRunningTime = 10f;
            Wave(back);
            Add<BubblesSoundController>(back, "Bubbles");
            Add<RotateObject>(back, "Sun");
            Add<SelfActionCollection>(back, "SplashEffect").secondsUntilBehaviour = 3f;
            BetPanelScript lines = Add<BetPanelScript>(back, "BetPanel");
            Animated(lines.gameObject);
            IG_LineManager lineManager = lines.gameObject.AddComponent<IG_LineManager>();
            List<GameObject> winLines = new List<GameObject>();
            // Win line ids run 1 to 15, and the list keeps that order, so winLines[0] is the line
            // with id 1.
            for (int i = 1; i <= 15; i++)
            {
                IG_WinLine line = Add<IG_WinLine>(lines.gameObject, "WinLine" + i);
                Set(line, "_winLineID", i);
                Set(line, "_winLine", Child(line.gameObject, "Line", typeof(LineRenderer)));
                winLines.Add(line.gameObject);
            }
            Set(lineManager, "_winLines", winLines);

            // Layout: the menu's level buttons share the screen's width, the rest keep to its edges.
            ScaleMenu scale = menu.AddComponent<ScaleMenu>();
            scale.cam = camera;
            scale.levelBtns = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Needs Level1Button to Level3Button under the menu. If one is missing, Find
                // returns null and reading .gameObject throws.
                scale.levelBtns[i] = menu.transform.Find("Level" + (i + 1) + "Button").gameObject;
            }
            IconRow<PositionLeftSideIcons>(menu, "LeftSideIcons").cam = camera;
            // Because Sprited returns the found object itself, refObj is that object and not its
            // sprite child.
            GameObject bombs = Sprited(menu.transform.Find("TotalBombsMainMenu").gameObject);
            PositionLeftSideCredit bombsSide = bombs.AddComponent<PositionLeftSideCredit>();
            bombsSide.cam = camera;
            bombsSide.refObj = bombs;
            GameObject hearts = Sprited(menu.transform.Find("TotalHeartsMainMenu").gameObject);
            PositionLeftSideOneObj heartsSide = hearts.AddComponent<PositionLeftSideOneObj>();
            heartsSide.cam = camera;
            heartsSide.refObj = hearts;
            GameObject info = Sprited(gameScene.transform.Find("InfoMesagesController").gameObject);
            PositionLeftSideInfoPanel infoSide = info.AddComponent<PositionLeftSideInfoPanel>();
            infoSide.cam = camera;
            infoSide.refObj = info;
            IconRow<PositionRightSideIcons>(gameScene, "RightSideIcons").cam = camera;
            GameObject bubble = Sprited(gameScene.transform.Find("MessageBubbleControllerGS").gameObject);
            PositionTopRight topRight = bubble.AddComponent<PositionTopRight>();
            topRight.cam = camera;
            topRight.refObj = bubble;
            gameScene.transform.Find("ExperienceBootleScale").gameObject.AddComponent<AnchorGameObject>().anchorPosition = AnchorGameObject.AnchorPosition.right;

            // The cameras, the sound settings, the back key and the scene's helpers.
            camera.gameObject.AddComponent<CameraShake>();
            // Needs an object tagged "PerspectiveCamera" to exist already; otherwise FindWithTag
            // returns null and the AddComponent call fails.
            SmoothFollow follow = GameObject.FindWithTag("PerspectiveCamera").AddComponent<SmoothFollow>();
            Set(follow, "target", fish.transform);
            IG_SoundManager sounds = new GameObject("IG_SoundManager").AddComponent<IG_SoundManager>();
            sounds.allMusic = new List<AudioSource> { transitions.SoundMainMenuLoop, transitions.SoundSceneLoop };
            // FindObjectOfType needs a BigWinController and a PlaneScript already in the scene, so
            // this must run after they are built.
            sounds.allSoundEffects = new List<AudioSource> { Object.FindObjectOfType<BigWinController>().SoundBigWin, Object.FindObjectOfType<PlaneScript>().SoundPlane };
            new GameObject("PhoneBackButton", typeof(PhoneBackButton), typeof(AppPaused));
            AddMenuButtons(menu, Button<CloseGameButton>(menu, "CloseGameButton", -7f, 4f));
            Button test = Add<Button>(menu, "TesButton");
            // The click listener is bound to the Trigger method of the TesButton component added
            // to the same object.
            test.onClick.AddListener(test.gameObject.AddComponent<TesButton>().Trigger);
            Fill(new GameObject("Utils", typeof(Utils)));
        }
    }
}
