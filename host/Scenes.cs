// The scenes of the game, built in code: the objects and components that the game's scripts use,
// wired as the scene files would wire them, and the prefabs they instantiate. Art and sound are
// blank placeholders: sprites, audio sources and particle systems that only keep their state.
using System;
using GamesClasses;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Each of the three slot scene names is built by the same BuildSlot method; only the name
        /// that was loaded tells them apart.
        /// </summary>
        public static readonly string[] SlotScenes = { "Sandy_beach_travel_1", "Sandy_beach_travel_2", "Sandy_beach_travel_3" };

        /// <summary>
        /// Scene names are mapped to builder methods, which SceneManager calls when that scene
        /// loads; the loader scene is the only one with a separate builder.
        /// </summary>
        public static void Register()
        {
            SceneManager.RegisterScene(GameHost.LoaderScene, BuildLoader);
            foreach (string slot in SlotScenes)
            {
                SceneManager.RegisterScene(slot, BuildSlot);
            }
        }

        static GameObject Camera(string name, string tag)
        {
            GameObject camera = new GameObject(name, typeof(Camera));
            camera.tag = tag;
            // At z -10 the camera sits in front of the scene objects, which are placed at z 0 or,
            // for the unlock buttons, at z -1.
            camera.transform.position = new Vector3(0f, 0f, -10f);
            return camera;
        }

        static void BuildLoader()
        {
            // The loader scene holds only a tagged main camera and the MainSceneLoader script.
            Camera("Main Camera", "MainCamera");
            new GameObject("MainSceneLoader", typeof(MainSceneLoader));
        }

        /// <summary>A button of the game: its script and the collider that the input part hits.</summary>
        static T Button<T>(GameObject parent, string name, float x, float y) where T : GButton
        {
            T button = Add<T>(parent, name);
            button.transform.position = new Vector3(x, y, 0f);
            // Every button gets a 1.5 by 1 box collider at (x, y, 0); callers that need another
            // size, such as the level buttons, change it afterwards.
            button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1f);
            return button;
        }

        static TextMeshPro Label(GameObject parent, string name)
        {
            return Add<TextMeshPro>(parent, name);
        }

        static Animator Animated(GameObject go)
        {
            Animator animator = go.AddComponent<Animator>();
            // Each animator starts in its "Empty" state, so any transition set up later begins
            // from that state.
            animator.Play("Empty");
            return animator;
        }

        static void BuildSlot()
        {
            // The slot scene has two cameras, each with its own tag, so code can look either one
            // up by its tag.
            Camera("Main Camera", "MainCamera");
            Camera("PerspectiveCamera", "PerspectiveCamera");
            new GameObject("Input", typeof(GButtonInput));
            new GameObject("GameDataManager", typeof(GameDataManager));
            new GameObject("SoundManager", typeof(SoundManager));
            new GameObject("SceneManagerScript", typeof(SceneManagerScript));
            // BuildObjectPool must run before BuildGameScene, because it sets cubePrefab, which
            // BuildGameScene instantiates for every reel cell; with the calls in the other order,
            // cubePrefab would still be null.
            BuildObjectPool();

            new GameObject("AppVersionCheck", typeof(AppVersionCheck));
            GameObject mainMenu = BuildMainMenu();
            // BuildModals appends the rewards, rate and other-games buttons to the
            // MainMenuButtonSet that BuildMainMenu creates, so the menu has to be built first.
            GameObject modals = BuildModals(mainMenu);
            BuildShop(mainMenu);
            BuildFacebook(mainMenu, modals);
            BuildLeaderboard(modals);
            GameObject gameScene = BuildGameScene();
            GameSceneTransitions transitions = BuildTransitions(mainMenu);
            Fill(mainMenu);
            Fill(gameScene);
            // The decorations take some of the sounds filled above; their own fields are filled after.
            BuildDecorations(mainMenu, gameScene, transitions);
            Fill(mainMenu);
            Fill(gameScene);
        }

        static GameSceneTransitions BuildTransitions(GameObject mainMenu)
        {
            GameObject go = new GameObject("GameSceneTransitions");
            // One animator drives every fade, and its integer "state" parameter chooses the clip.
            Animator animator = Animated(go);
            // The fade clips: fading out to a screen ends in ActivateObjects, which sets the state
            // back to 0, where the fade is over.
            animator.OnParameter("state", 2, 0.5f, "ActivateObjects", "FadeOut");
            animator.OnParameter("state", 4, 0.5f, "ActivateObjects", "FadeOut");
            // State 1 switches straight to the fade-in clip, with no delay and no event.
            animator.OnParameter("state", 1, 0f, null, "FadeIn");
            animator.OnParameter("state", 0, 0f, null, "Empty");
            GameSceneTransitions transitions = go.AddComponent<GameSceneTransitions>();
            transitions.mainMenuObject = mainMenu;
            // The menu's and the slot's music loops.
            transitions.SoundMainMenuLoop = Child(go, "SoundMainMenuLoop", typeof(AudioSource)).GetComponent<AudioSource>();
            transitions.SoundMainMenuLoop.clip = new AudioClip();
            transitions.SoundSceneLoop = Child(go, "SoundSceneLoop", typeof(AudioSource)).GetComponent<AudioSource>();
            // Both music sources loop; only the menu loop gets a clip here.
            transitions.SoundMainMenuLoop.loop = transitions.SoundSceneLoop.loop = true;
            // The double and bonus games are kept as prefab assets on the transitions object
            // instead of being placed in the scene.
            transitions.doubleGamePrefab = BuildDoubleGame();
            transitions.bonusGamePrefab = BuildBonusGame();
            Fill(go);
            return transitions;
        }

        static GameObject BuildMainMenu()
        {
            GameObject menu = new GameObject("MainMenu");
            MainMenuButtonSet buttonSet = menu.AddComponent<MainMenuButtonSet>();
            // Level button i sits at x = -4 + 4i, giving -4, 0 and 4; its type is the cast index,
            // so the LevelBtnTypes order must follow the button order.
            LevelButtonMainMenu[] levels = new LevelButtonMainMenu[3];
            for (int i = 0; i < 3; i++)
            {
                levels[i] = Button<LevelButtonMainMenu>(menu, "Level" + (i + 1) + "Button", -4f + 4f * i, 0f);
                levels[i].mType = (LevelBtnTypes)i;
                // The level buttons shrink the default 1.5 by 1 collider to a 1 by 1 square.
                levels[i].GetComponent<BoxCollider2D>().size = Vector2.one;
                Sprited(levels[i].gameObject);
            }
            StopSoundsButtonMainMenu sound = Button<StopSoundsButtonMainMenu>(menu, "StopSoundsButtonMainMenu", 7f, 4f);
            Add<SpriteRenderer>(sound.gameObject, "NormalStateBtn");
            Add<SpriteRenderer>(sound.gameObject, "PressedStateBtn");
            Set(sound, "NormalStateBtn", sound.transform.Find("NormalStateBtn").gameObject);
            Set(sound, "PressedStateBtn", sound.transform.Find("PressedStateBtn").gameObject);
            Set(sound, "SoundOn", BlankSprite());
            Set(sound, "SoundOff", BlankSprite());
            // The set lists the three level buttons, the sound button, and then the unlock buttons
            // that SceneLock returns for slots 1 and 2; SceneLock looks up Level2Button and
            // Level3Button by name, so it must run after the loop above.
            buttonSet.buttonSet_MainMenu = new GButton[] { levels[0], levels[1], levels[2], sound, SceneLock(menu, 1), SceneLock(menu, 2) };
            // The first slot's lock sits on the menu itself, with only a progress label, an empty
            // ribbon list and no unlock panel.
            SceneLock firstLock = Add<SceneLock>(menu, "SceneLock1");
            firstLock.mProgressLabelObj = Label(menu, "Level1Progress");
            firstLock.sceneUnlcokedRibbons = new GameObject[0];
            buttonSet.buttonSet_InAppPurchase = BuildFastPurchasePanel(menu);
            TotalCreditMainMenu credit = Add<TotalCreditMainMenu>(menu, "TotalCreditMainMenu");
            credit.mDisplayedCreditTMP = Label(credit.gameObject, "TotalCredit");
            return menu;
        }

        static Sprite BlankSprite()
        {
            // The placeholder sprite has a 1 by 1 texture and a centred pivot; it only fills the
            // sound button's on and off sprite fields.
            return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        }

        /// <summary>The lock on a later slot's level button: its progress label and, while the slot is
        /// locked, a panel over the button whose own button opens the quick unlock offer.</summary>
        static GButton SceneLock(GameObject menu, int slot)
        {
            // Slot 1 gives "Level2Button" and "SceneLock2", and slot 2 gives "Level3Button" and
            // "SceneLock3"; renaming the level buttons would make Find return null here.
            SceneLock sceneLock = Add<SceneLock>(menu.transform.Find("Level" + (slot + 1) + "Button").gameObject, "SceneLock" + (slot + 1));
            // The slot number is used directly as the GameScenes value of the lock.
            sceneLock.mLockType = (GameScenes)slot;
            sceneLock.sceneUnlcokedRibbons = new GameObject[0];
            sceneLock.mProgressObj = Child(sceneLock.gameObject, "Progress" + (slot + 1));
            sceneLock.mProgressLabelObj = Label(sceneLock.mProgressObj, "Level" + (slot + 1) + "Progress");
            sceneLock.mUnlockPanelObj = Child(sceneLock.gameObject, "UnlockPanel" + (slot + 1));
            // The unlock button takes the same x as its level button: 0 for slot 1 and 4 for slot
            // 2, both at y 0.
            LevelPurchaseButtonMainMenu unlock = Button<LevelPurchaseButtonMainMenu>(sceneLock.mUnlockPanelObj, "Level" + (slot + 1) + "UnlockButton", -4f + 4f * slot, 0f);
            // Moving the button one unit towards the cameras puts it in front of the level button
            // it covers.
            unlock.transform.position += new Vector3(0f, 0f, -1f);
            unlock.mType = (LevelBtnTypes)slot;
            // The unlock button is returned, not the lock, because the menu's button set holds the
            // unlock button.
            return unlock;
        }

        static GameObject BuildGameScene()
        {
            GameObject scene = new GameObject("GameScene");
            // The tag lets other code find the game scene root by tag.
            scene.tag = "GameScene";

            GameObject reelsObj = Child(scene, "Reels");
            GReelsController reels = reelsObj.AddComponent<GReelsController>();
            reels.mReelsPayout = new ReelsPayout();
            reels.SoundSceneLoopClip = new AudioClip();
            reels.reels = new IG_Reel[5];
            GameObject ground = Child(scene, "GroundColiderPlane");
            // The ground plane at y -3 lies just below the bottom row of cells at y -2.5.
            ground.transform.position = new Vector3(0f, -3f, 0f);
            reels.groundColiderPlane = ground;
            FruitsGenerator generator = Add<FruitsGenerator>(scene, "FruitsGenerator");
            generator.mSpawningCorner = Child(generator.gameObject, "SpawningCorner");
            // The spawning corner at (-0.8, -2.5) is the position of the bottom cell of the first
            // reel.
            generator.mSpawningCorner.transform.position = new Vector3(-0.8f, -2.5f, 0f);
            generator.falseCubesContainer = Child(generator.gameObject, "FalseCubes");
            for (int i = 0; i < 5; i++)
            {
                IG_Reel reel = Add<IG_Reel>(reelsObj, "Reel" + (i + 1));
                reel.reelID = i;
                reel.symbolsColumn = Child(reel.gameObject, "Column");
                for (int row = 0; row < 3; row++)
                {
                    GameObject cube = UnityEngine.Object.Instantiate(cubePrefab.gameObject, reel.symbolsColumn.transform);
                    // Reel i, row r sits at x = -0.8 + cubeSize·i and y = -2.5 + cubeSize·(2 - r),
                    // so row 0 is the top row; for example, reel 0, row 2 lands on the spawning
                    // corner.
                    cube.transform.position = new Vector3(-0.8f + FruitsGenerator.cubeSize * i, -2.5f + FruitsGenerator.cubeSize * (2 - row), 0f);
                }
                reels.reels[i] = reel;
            }
            reels.mWinSymbolsAnimations = Add<WinSymbolsAnimations>(scene, "WinSymbolsAnimations");
            reels.mWinSymbolsAnimations.mLinesColor = new Color[16];
            reels.mWinSymbolsAnimations.mWinLineNumber = Add<WinLineNumber>(scene, "WinLineNumber");
            reels.windScript = Add<WindEffects>(scene, "WindEffects");
            reels.windScript.umbrelaLeft = Add<Umbrela>(reels.windScript.gameObject, "UmbrelaLeft");
            reels.windScript.umbrelaRight = Add<Umbrela>(reels.windScript.gameObject, "UmbrelaRight");
            reels.windScript.mKiteScript = Add<KiteScript>(reels.windScript.gameObject, "Kite");

            GameObject buttons = Child(scene, "Buttons");
            GameButtonSets buttonSets = buttons.AddComponent<GameButtonSets>();
            SpinButton spin = Button<SpinButton>(buttons, "SpinButton", 6f, -4f);
            Animated(spin.gameObject);
            // The girl object sits under Buttons, not under the spin button, yet the spin button's
            // field points to it.
            spin.girlObject = Child(buttons, "Girl");
            // The girl drinks (State 1) or finds no drink (State 2) for a while; leaving that clip sets State back.
            Animator girl = Animated(spin.girlObject);
            for (int state = 1; state <= 2; state++)
            {
                girl.OnParameter("State", state, 0f, null, "Drink" + state);
                // In each drink state the clip starts at once, and after 2 seconds the animator
                // moves on to Default.
                girl.OnParameter("State", state, 2f, null, "Default");
                girl.AddStateBehaviour("Drink" + state, new CoctaiGirlBehaviour());
            }
            spin.pressTheSpinHelper = Add<HelperHand>(buttons, "PressTheSpinHelper");
            Animated(spin.pressTheSpinHelper.gameObject);
            spin.pressTheSpinHelper.gameObject.AddComponent<ParticleSystem>();
            spin.spinLabelEnabled = Label(spin.gameObject, "SpinLabelEnabled");
            spin.spinLabelPressed = Label(spin.gameObject, "SpinLabelPressed");
            spin.spinLabelDisabled = Label(spin.gameObject, "SpinLabelDisabled");
            PaysButton pays = Button<PaysButton>(buttons, "PaysButton", -6f, -4f);
            Animated(pays.gameObject);
            PlusMinusButton plus = Button<PlusMinusButton>(buttons, "BetPlusButton", 2f, -4f);
            PlusMinusButton minus = Button<PlusMinusButton>(buttons, "BetMinusButton", 0f, -4f);
            plus.mType = PlusMinusTyepe.betPlus;
            minus.mType = PlusMinusTyepe.betMinus;
            // Both bet buttons get references to both button objects, so each of them can reach
            // its counterpart.
            foreach (PlusMinusButton b in new[] { plus, minus })
            {
                Animated(b.gameObject);
                Set(b, "mBtnPlus", plus.gameObject);
                Set(b, "mBtnMinus", minus.gameObject);
            }
            MenuButton menuButton = Button<MenuButton>(buttons, "MenuButton", -7f, 4f);
            Animated(menuButton.gameObject);
            menuButton.menuLabel = Label(menuButton.gameObject, "MenuLabel").gameObject;
            menuButton.doubleLabelText = Label(menuButton.gameObject, "DoubleLabel");
            menuButton.collectLabelText = Label(menuButton.gameObject, "CollectLabel");
            menuButton.doubleLabel = menuButton.doubleLabelText.gameObject;
            menuButton.collectLabel = menuButton.collectLabelText.gameObject;
            // The main screen set holds all five buttons, and the double game keeps only spin and
            // menu; autoplay and bonus get empty sets.
            buttonSets.buttonSet_MainScreen = new GButton[] { spin, pays, plus, minus, menuButton };
            buttonSets.buttonSet_Autoplay = new GButton[0];
            buttonSets.buttonSet_Bonus = new GButton[0];
            buttonSets.buttonSet_Double = new GButton[] { spin, menuButton };

            PytablePanel paytable = BuildPaytable(scene);
            // The close button is found by the name BuildPaytable gives it, so renaming it there
            // would make Find fail here.
            buttonSets.buttonSet_Paytable = new GButton[]
            {
                paytable.nextPageButton.GetComponent<GButton>(), paytable.prevPageButton.GetComponent<GButton>(),
                paytable.transform.Find("ClosePaytableButton").GetComponent<GButton>()
            };

            MessagePanel messagePanel = Add<MessagePanel>(scene, "MessagePanel");
            Animated(messagePanel.gameObject);
            // The two notices whose text the scene gives; the other two are written by the code.
            messagePanel.panelBetNotEnoughtCredit = Label(messagePanel.gameObject, "panelBetNotEnoughtCredit");
            messagePanel.panelBetNotEnoughtCredit.text = "Not Enough Credit For This Bet!";
            messagePanel.panelCanotChangeBeInFreeSpinMode = Label(messagePanel.gameObject, "panelCanotChangeBeInFreeSpinMode");
            messagePanel.panelCanotChangeBeInFreeSpinMode.text = "The Bet Can't Change During Free Spins!";
            // Both notices start hidden.
            messagePanel.panelBetNotEnoughtCredit.gameObject.SetActive(false);
            messagePanel.panelCanotChangeBeInFreeSpinMode.gameObject.SetActive(false);

            Add<MessageBubbleControllerGS>(scene, "MessageBubbleControllerGS");

            InfoMesagesController info = Add<InfoMesagesController>(scene, "InfoMesagesController");
            info.mInfoLabel = Label(info.gameObject, "InfoLabel");

            ExperienceBootleScale bottle = Add<ExperienceBootleScale>(scene, "ExperienceBootleScale");
            Animated(bottle.gameObject);
            bottle.juiceMaterial = new Material();
            bottle.starFishFalling = Child(bottle.gameObject, "StarFishFalling", typeof(ParticleSystem));
            bottle.starFishErruption = Child(bottle.gameObject, "StarFishErruption", typeof(ParticleSystem));
            bottle.freeSpinsObj = Child(bottle.gameObject, "FreeSpins");
            bottle.mFreeSpinsLabel = Label(bottle.freeSpinsObj, "mFreeSpinsLabel");
            bottle.freeSpinsObj.SetActive(false);

            BigWinController bigWin = Add<BigWinController>(scene, "BigWinController");
            // Three happy messages, each with a hide clip on state 2 that deactivates it after 0.5
            // seconds.
            bigWin.mMessageControllers = new HappyMessageController[3];
            for (int i = 0; i < 3; i++)
            {
                bigWin.mMessageControllers[i] = Add<HappyMessageController>(bigWin.gameObject, "HappyMessage" + i);
                // The hide clip ends by deactivating the message.
                Animated(bigWin.mMessageControllers[i].gameObject).OnParameter("state", 2, 0.5f, "SetInactive", null);
            }
            bigWin.expBootleScale = bottle;
            bigWin.gameRate = Add<GameRate>(bigWin.gameObject, "GameRate");
            // One placeholder clip fills the big-win sound list.
            bigWin.SoundsBigWinClips = new AudioClip[] { new AudioClip() };

            // The win banner: its hide clip (State 0) ends by deactivating it.
            Animated(Add<PlaneScript>(scene, "Plane").gameObject).OnParameter("State", 0, 0.5f, "SetInactive", null);

            GameObject popUps = Child(scene, "PopUps");
            OutOfCreditPopUp outOfCredit = Add<OutOfCreditPopUp>(popUps, "OutOfCreditPopUp");
            outOfCredit.gameObject.AddComponent<CanvasGroup>();
            Set(outOfCredit, "animator", Animated(outOfCredit.gameObject));
            UIButton(outOfCredit.gameObject, "OutOfCreditCancelButton", outOfCredit.Cancel);
            // Unlike the rewards panel, the out-of-credit popup has a fifth row for buying coins,
            // with its own text and button.
            Row(outOfCredit, "rateGameRow", "rateRowText", "OutOfCreditRateButton", outOfCredit.RateGame);
            Row(outOfCredit, "loginWithFacebookRow", "logInWithFacebook", "OutOfCreditLoginButton", outOfCredit.LoginWithFacebook);
            Row(outOfCredit, "inviteFacebookFriendsRow", "inviteFacebookText", "OutOfCreditInviteButton", outOfCredit.InviteFacebookFriends);
            Row(outOfCredit, "shareGameFacebookRow", "shareGameText", "OutOfCreditShareButton", outOfCredit.ShareGame);
            Row(outOfCredit, "buyCoinsRow", "buyCoinsText", "OutOfCreditBuyCoinsButton", outOfCredit.BuyCoins);
            // The slot's rate button, that a won bonus or double game brings up.
            RateButtonMainMenu gameRate = Button<RateButtonMainMenu>(bigWin.gameObject, "GameRateButton", 5f, 2f);
            Child(gameRate.gameObject, "Particles", typeof(ParticleSystem));
            // The rate button is linked to GameRate through its "rateButton" field and starts
            // inactive.
            Set(bigWin.gameRate, "rateButton", gameRate.gameObject);
            gameRate.gameObject.SetActive(false);
            return scene;
        }

        static PytablePanel BuildPaytable(GameObject scene)
        {
            PytablePanel paytable = Add<PytablePanel>(scene, "Paytable");
            Animator animator = Animated(paytable.gameObject);
            // The show clip ends by showing the first page and going idle; the hide clip ends by
            // deactivating the panel.
            animator.OnParameter("state", 1, 0.5f, "ShowPaytablePage", "Show");
            // Both state 1 entries fire after 0.5 seconds, so the show clip sends ShowPaytablePage
            // and also PaytableIdleState.
            animator.OnParameter("state", 1, 0.5f, "PaytableIdleState", null);
            animator.OnParameter("state", 2, 0.5f, "SetInactive", "Hide");
            paytable.paytablePages = new GameObject[3];
            for (int i = 0; i < paytable.paytablePages.Length; i++)
            {
                paytable.paytablePages[i] = Child(paytable.gameObject, "PaytablePage" + (i + 1));
            }
            paytable.nextPageButton = Button<NextButton>(paytable.gameObject, "NextButton", 6f, 0f).gameObject;
            paytable.prevPageButton = Button<BackButton>(paytable.gameObject, "BackButton", -6f, 0f).gameObject;
            Button<ClosePaytableButton>(paytable.gameObject, "ClosePaytableButton", 7.5f, 3f);
            // All eleven multiplier labels go on the first page; label i is named after SymbolID i
            // + 1, so the names cover symbol values 1 to 11.
            paytable.symbolMultipliers = new TextMeshPro[11];
            for (int i = 0; i < paytable.symbolMultipliers.Length; i++)
            {
                paytable.symbolMultipliers[i] = Label(paytable.paytablePages[0], "Multipliers" + ((SymbolID)(i + 1)));
            }
            return paytable;
        }

        /// <summary>The double game's prefab: a wheel of four slices between four pins around its centre.
        /// Its entry clip ends with the wheel in position, its exit clip by destroying the game.</summary>
        static GameObject BuildDoubleGame()
        {
            GameObject root = new GameObject("DoubleGame");
            GameObject wheelObject = Child(root, "WheelOfFortune", typeof(AudioSource));
            Animator animator = wheelObject.AddComponent<Animator>();
            // The wheel starts in its entry clip at once, so its end event fires without any
            // parameter being set.
            animator.Play("WheelEntersScene");
            animator.OnParameter(null, "WheelEntersScene", 1f, "WheelIsInPostion", null);
            animator.OnParameter(null, "WheelExitsScene", 1f, "DestroyWheel", null);
            WheelOfFortuneController wheel = wheelObject.AddComponent<WheelOfFortuneController>();
            wheel.payout = wheelObject.AddComponent<WheelOfFortunePayout>();
            wheel.wheelRotatingPart = Child(wheelObject, "WheelRotatingPart", typeof(HingeJoint2D), typeof(Rigidbody2D));
            // There is one pin and one slice for each of the four unit directions; both arrays
            // take their size from pins, so adding a direction adds a pin and a slice together.
            Vector3[] pins = { Vector3.right, Vector3.up, Vector3.left, Vector3.down };
            wheel.wheelPins = new GameObject[pins.Length];
            wheel.wheelSlices = new SliceController[pins.Length];
            for (int i = 0; i < pins.Length; i++)
            {
                wheel.wheelPins[i] = Child(wheelObject, "Pin" + (i + 1));
                wheel.wheelPins[i].transform.localPosition = pins[i];
                // Slices are children of the rotating part and turn with it; pins are children of
                // the wheel object and stay put.
                wheel.wheelSlices[i] = Add<SliceController>(wheel.wheelRotatingPart, "Slice" + (i + 1));
                Animated(wheel.wheelSlices[i].gameObject);
                Label(wheel.wheelSlices[i].gameObject, "SliceMultiplier" + (i + 1));
            }
            wheel.frozenCenter = Add<SpriteRenderer>(wheelObject, "FrozenCenter");
            wheel.frozenCenter.gameObject.SetActive(false);
            wheel.spinTheReelsMessage = Label(wheelObject, "WheelMessage");
            wheel.spinTheReelsMessage.gameObject.SetActive(false);
            Fill(root);
            // The built root is turned into an asset, and that asset is what the transitions
            // object keeps.
            return Engine.MakeAsset(root);
        }

        /// <summary>
        /// cubePrefab is set by BuildObjectPool and read by BuildGameScene, which places a copy in
        /// each reel cell.
        /// </summary>
        static IceCubeScript cubePrefab;

        /// <summary>The pool's prefabs: the result cube, the decoy cube and the small explosion, and the
        /// fruit of each symbol that a cube shows.</summary>
        static void BuildObjectPool()
        {
            // There are twelve fruits, one for each of SymbolID values 1 to 12, made from index i
            // + 1.
            WinSymbol[] fruits = new WinSymbol[12];
            for (int i = 0; i < fruits.Length; i++)
            {
                GameObject fruit = new GameObject("Fruit" + (SymbolID)(i + 1));
                fruits[i] = fruit.AddComponent<WinSymbol>();
                fruits[i].mSymbolID = (SymbolID)(i + 1);
                GameObject visual = Child(fruit, "Visual", typeof(SpriteRenderer));
                // Each AnimState clip plays once and, on leaving, sets AnimState back to idle.
                Animator animator = Animated(visual);
                // These four AnimState values each play their clip and return to "Empty" after 1
                // second.
                foreach (int state in new[] { 1, 4, 5, 6 })
                {
                    animator.OnParameter("AnimState", state, 0f, null, "Anim" + state);
                    animator.OnParameter("AnimState", state, 1f, null, "Empty");
                    animator.AddStateBehaviour("Anim" + state, new WinsSymbolBehaviour());
                }
                // The clip of a fruit that reaches the bottle ends by sending it back.
                visual.AddComponent<FruitsAnimatorScript>();
                animator.OnParameter(null, "FruitGoesInBottle", 0.5f, "SendToPool", null);
                Child(fruit, "Particles", typeof(ParticleSystem));
                // Only REEL_BONUS1 gets the sparkle script, particles and its 2-second sound.
                if (fruits[i].mSymbolID == SymbolID.REEL_BONUS1)
                {
                    // The bonus symbol's win clip starts and stops its sparkle.
                    BosnusSymbol bonus = visual.AddComponent<BosnusSymbol>();
                    bonus.mParticleSystem = Add<ParticleSystem>(fruit, "BonusParticles");
                    bonus.SoundBonusSymbolPS = Add<AudioSource>(fruit, "SoundBonusSymbolPS");
                    bonus.SoundBonusSymbolPS.clip = new AudioClip { length = 2f };
                    // In state 5 the sparkle starts as the clip begins and stops 1 second later.
                    animator.OnParameter("AnimState", 5, 0f, "playParticleSystem", null);
                    animator.OnParameter("AnimState", 5, 1f, "stopParticleSystem", null);
                }
                Engine.MakeAsset(fruit);
            }
            // The result cube and the decoy cube share the same fruit prefabs and differ only in
            // script type and pool type.
            cubePrefab = Cube<IceCubeScript>("CubeFruitFalling", PoolableObjectsType.CubeFruitFalling, fruits);
            IceCubeScript falseCube = Cube<FallingCubeFalse>("CubeFruitFallingFalse", PoolableObjectsType.CubeFruitFallingFalse, fruits);
            GameObject explosion = new GameObject("SmallExplosionIceFruits", typeof(ParticleSystem));
            PooledObject explosionPooled = explosion.AddComponent<PooledObject>();
            explosionPooled.poolableObjectType = PoolableObjectsType.SmallExplosionIceFruits;
            Engine.MakeAsset(explosion);

            // The pool's prefab list holds the result cube, the decoy cube and the explosion, in
            // that order.
            ObjectPool pool = new GameObject("ObjectPoolManager").AddComponent<ObjectPool>();
            pool.objectPrefabs = new PooledObject[]
            {
                cubePrefab.GetComponent<PooledObject>(), falseCube.GetComponent<PooledObject>(), explosionPooled
            };
        }

        static T Cube<T>(string name, PoolableObjectsType type, WinSymbol[] fruits) where T : IceCubeScript
        {
            // The cube uses 3D physics, with a Rigidbody and a box collider whose edge equals
            // cubeSize.
            GameObject cube = new GameObject(name, typeof(Rigidbody), typeof(BoxCollider));
            cube.GetComponent<BoxCollider>().size = new Vector3(FruitsGenerator.cubeSize, FruitsGenerator.cubeSize, FruitsGenerator.cubeSize);
            // T must derive from IceCubeScript, so FallingCubeFalse is given the same fields as
            // the result cube.
            T script = cube.AddComponent<T>();
            script.mWinSymbolsPrefabs = fruits;
            script.mBrokenFace = Child(cube, "BrokenFace");
            script.mCubeSprite = Add<SpriteRenderer>(cube, "CubeSprite");
            PooledObject pooled = cube.AddComponent<PooledObject>();
            pooled.poolableObjectType = type;
            // The pool starts with a buffer of 20 of each cube type; the explosion's buffer amount
            // is not set.
            pooled.bufferAmount = 20;
            Fill(cube);
            Engine.MakeAsset(cube);
            return script;
        }
    }
}
