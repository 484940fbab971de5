// The bonus game's prefab, built in code: a row of multiplier steps three units apart ending in the
// final multiplier, the clown fish on step 1 and the shark on step 0, the mermaid that rolls the dice,
// the power-up buttons, the tutorial and the win message. The steps and the swimmers meet through
// their 3D trigger boxes, as in the scene: the fish collects a step by landing on it.
using TMPro;
using UnityEngine;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Number of ordinary multiplier steps. They take indices 0 to 11, and the final multiplier
        /// takes index BonusSteps, which is 12.
        /// </summary>
        public const int BonusSteps = 12;
        /// <summary>
        /// World spacing along x between neighbouring steps. Step i sits at x = 3 * i, so step 5 is
        /// at x = 15 and the final multiplier at 12 * 3 = 36.
        /// </summary>
        const float StepDistance = 3f;

        /// <summary>
        /// Adds a 3D box collider. Trigger boxes are used where objects only need to overlap: the
        /// steps, the final multiplier and the swimmers. The solid box goes only on each step's
        /// marker.
        /// </summary>
        static BoxCollider Box(GameObject go, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// Builds one swimmer as a tagged child of root at height 0 and the given x. It gets a
        /// trigger box, an animator, the script T, a step counter with its own TextMeshPro and a
        /// dice with a particle child. The swimmer script is added first, because the counter and
        /// dice are then wired into its fields.
        /// </summary>
        static T Swimmer<T>(GameObject root, string name, string tag, float x) where T : Component
        {
            GameObject go = Child(root, name);
            go.tag = tag;
            go.transform.position = new Vector3(x, 0f, 0f);
            Box(go, true);
            Animated(go);
            T swimmer = go.AddComponent<T>();
            // The counter and dice objects take the swimmer's name as prefix, e.g.
            // "ClownFishSteps" and "ClownFishDice".
            NrOfStepsCounter counter = Add<NrOfStepsCounter>(go, name + "Steps");
            counter.gameObject.AddComponent<TextMeshPro>();
            Animated(counter.gameObject);
            Set(swimmer, "nrOfStepsCounter", counter);
            DiceRotation dice = Add<DiceRotation>(go, name + "Dice");
            Child(dice.gameObject, "DiceParticles", typeof(ParticleSystem));
            // The dice field is picked by type: ClownFish fills "fishDice", and any other T fills
            // "sharkDice".
            Set(swimmer, typeof(T) == typeof(ClownFish) ? "fishDice" : "sharkDice", dice);
            return swimmer;
        }

        /// <summary>
        /// Builds a trap prefab with a sprite, an animator, a particle child and every script
        /// passed in. The board keeps the object returned by Engine.MakeAsset, not the one built
        /// here.
        /// </summary>
        static GameObject Trap(string name, params System.Type[] scripts)
        {
            GameObject trap = new GameObject(name, typeof(SpriteRenderer));
            Animated(trap);
            Child(trap, "Particles", typeof(ParticleSystem));
            foreach (System.Type script in scripts)
            {
                trap.AddComponent(script);
            }
            return Engine.MakeAsset(trap);
        }

        static GameObject BuildBonusGame()
        {
            GameObject root = new GameObject("BonusGame", typeof(BonusGamePayout));
            BonusSceneController board = root.AddComponent<BonusSceneController>();
            // The array is filled in index order below, so mMiniGameMultipiers[i] is the step at x
            // = 3 * i whose MultiplierIndex is i.
            board.mMiniGameMultipiers = new MiniGameMultiplierController[BonusSteps];
            for (int i = 0; i < BonusSteps; i++)
            {
                MiniGameMultiplierController step = Add<MiniGameMultiplierController>(root, "Multiplier" + i);
                step.transform.position = new Vector3(StepDistance * i, 0f, 0f);
                step.MultiplierIndex = i;
                Box(step.gameObject, true);
                Animated(step.gameObject);
                Label(step.gameObject, "MultiplierValue" + i);
                Child(step.gameObject, "Bubble");
                // The marker carries the "BGMultiplierStep" tag and a non-trigger box, separate
                // from the step's own trigger box on its parent.
                GameObject marker = Child(step.gameObject, "StepMarker");
                marker.tag = "BGMultiplierStep";
                Box(marker, false);
                Set(step, "_spriteInactive", Child(step.gameObject, "Inactive", typeof(SpriteRenderer)));
                board.mMiniGameMultipiers[i] = step;
            }
            board.mFinalMultiplier = Add<FinalMultiplierController>(root, "FinalMultiplier");
            // The final multiplier continues the row one step past the last ordinary step: index
            // 12 at x = 36.
            board.mFinalMultiplier.transform.position = new Vector3(StepDistance * BonusSteps, 0f, 0f);
            board.mFinalMultiplier.MultiplierIndex = BonusSteps;
            Box(board.mFinalMultiplier.gameObject, true);
            Animated(board.mFinalMultiplier.gameObject);
            Label(board.mFinalMultiplier.gameObject, "FinalMultiplierValue");
            Child(board.mFinalMultiplier.gameObject, "SoapBubleFlickering");
            // A single clip, so the final multiplier's collected sound has exactly one entry to
            // choose from.
            board.mFinalMultiplier.SoundFinalMultiplierCollectedClips = new AudioClip[] { new AudioClip() };
            board.meduzaTrap = Trap("JellyFishTrap", typeof(JellyFishPoisonedFishBezier), typeof(JellyFishController));
            board.bombTrap = Trap("BombTrap", typeof(BombController));

            // The fish starts at x = 3, on step 1, and the shark at x = 0, on step 0, so the shark
            // begins one step behind.
            board.fishController = Swimmer<ClownFish>(root, "ClownFish", "BGFish", StepDistance);
            board.sharkController = Swimmer<Shark>(root, "SharkRoot", "BGShark", 0f);
            // The shark also gets a 2D collider. When GameHost.Tap aims at an object that has one,
            // it uses the centre of its bounds.
            board.sharkController.gameObject.AddComponent<BoxCollider2D>();
            // The camera follows the fish while it swims; between rolls the player drags it along the board.
            CameraFallow camera = Add<CameraFallow>(root, "BonusCamera");
            camera.gameObject.AddComponent<CameraDrag>();
            // The camera starts over the fish at x = 3 and sits at z = -10, in front of the board
            // at z = 0.
            camera.transform.position = new Vector3(StepDistance, 0f, -10f);

            // The mermaid is the roll button; her rise clip ends by blowing the dice.
            MermaidCntroller mermaid = Add<MermaidCntroller>(root, "Mermaid");
            Animated(mermaid.gameObject).OnParameter(null, "MermaidRisesUp", 0.5f, "StartRollingDices", null);
            // The buttons share the row y = -4: hearts at x = -6, bombs at -3, cart at 0 and roll
            // at 6.
            RollTheDiceButton roll = Button<RollTheDiceButton>(root, "RollTheDiceButton", 6f, -4f);
            roll.mMermaidCntroller = mermaid;
            roll.pressTheSpinHelper = Hand(roll.gameObject);
            PowerUpHealth hearts = Button<PowerUpHealth>(root, "PowerUpHealth", -6f, -4f);
            Label(hearts.gameObject, "NrOfFirstAids");
            hearts.mClownFish = board.fishController;
            hearts.mHelperHand = Hand(hearts.gameObject);
            hearts.sendHeartsScript = hearts.gameObject.AddComponent<SendParticleSystemToObject>();
            hearts.sendHeartsScript.sendingHeartsPrefab = Engine.MakeAsset(new GameObject("SendingHearts", typeof(SendObjectAtPositiopn)));
            PowerUpButtonBomb bombs = Button<PowerUpButtonBomb>(root, "PowerUpButtonBomb", -3f, -4f);
            Label(bombs.gameObject, "NrOfBomsbs");
            BuyPowerUpsButton cart = Button<BuyPowerUpsButton>(root, "BuyPowerUpsButton", 0f, -4f);
            cart.mHelperHand = Hand(cart.gameObject);
            // The button set is wired to roll, hearts and cart only. The bomb button reaches the
            // tutorial directly further down.
            GameButtonSetsBG buttonSets = root.AddComponent<GameButtonSetsBG>();
            Set(buttonSets, "rollTheDiceButton", roll);
            Set(buttonSets, "HeartsButton", hearts);
            Set(buttonSets, "CartButton", cart);

            MessageBubbleController bubble = Add<MessageBubbleController>(root, "MessageBubbleController");
            bubble.buttonHealth = hearts;
            bubble.buttonBuy = cart;
            Add<CoinManagerBG>(root, "CoinManagerBG").mToatalCoins_TM = Label(root, "BonusTotalCoins");
            WinMessageController win = Add<WinMessageController>(root, "WinMessage");
            win.gameObject.AddComponent<SendObjectAtPositiopn>();
            Animated(Child(win.gameObject, "YouWonPopUp"));
            // Finds the pop-up by the name it was just given, so the win amount label lands inside
            // the pop-up rather than on the win message itself.
            Label(win.transform.Find("YouWonPopUp").gameObject, "WinAmount");
            Child(win.gameObject, "WinBubbles", typeof(ParticleSystem));

            // The tutorial's panel covers the screen in front of the buttons and takes the taps that
            // move it on.
            BonusTutorialController tutorial = Button<BonusTutorialController>(root, "BonusTutorialController", 0f, 0f);
            // z = -5 puts the panel between the camera at -10 and the board and buttons at 0. Its
            // 20 by 12 box is sized to take taps across the screen.
            tutorial.transform.position = new Vector3(0f, 0f, -5f);
            tutorial.GetComponent<BoxCollider2D>().size = new Vector2(20f, 12f);
            tutorial.gameButtonSetsBG = buttonSets;
            tutorial.mBombButton = bombs;
            tutorial.mBuyPowerUpsButton = cart;
            tutorial.mRollTheDiceButton = roll;
            tutorial.mPowerUpHealth = hearts;
            // Runs after every reference above is wired and just before root becomes the prefab
            // asset.
            Fill(root);
            return Engine.MakeAsset(root);
        }

        /// <summary>
        /// Each button that takes a hand gets its own helper hand, with an animator and a particle
        /// system.
        /// </summary>
        static HelperHand Hand(GameObject parent)
        {
            HelperHand hand = Add<HelperHand>(parent, "HelperHand");
            Animated(hand.gameObject);
            hand.gameObject.AddComponent<ParticleSystem>();
            return hand;
        }
    }
}
