// The shop, built in code: the full shop on a panel of its own, over the menu and the bonus game,
// with a button for each of the five products, the menu's totals, and the quick unlock offer of a
// locked slot. Prices and descriptions come from the billing stand-in's catalogue.
using TMPro;
using UnityEngine;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>A product's button: its title, price and description in the look of each state of
        /// the button, normal, pressed and inactive.</summary>
        static PurchaseButtonMainMenu ProductButton(GameObject parent, string name, PurchaseBtnTypes type, float x)
        {
            PurchaseButtonMainMenu button = Button<PurchaseButtonMainMenu>(parent, name, x, 0f);
            button.transform.position += new Vector3(0f, 0f, -2f);
            button.mType = type;
            Add<SpriteRenderer>(button.gameObject, "Sprite").sprite = BlankSprite();
            GameObject normal = Child(button.gameObject, "Normal");
            GameObject pressed = Child(button.gameObject, "Pressed");
            GameObject inactive = Child(button.gameObject, "Inactive");
            Set(button, "_spriteActive", normal);
            Set(button, "_spritePressed", pressed);
            Set(button, "_spriteInactive", inactive);
            button.mLocalizedTitle = Label(normal, name + "Title");
            button.mLocalizedPrice = Label(normal, name + "Price");
            button.mLocalizedDescription = Label(normal, name + "Description");
            button.mLocalizedTitleColoured = Label(pressed, name + "Title");
            button.mLocalizedPriceColoured = Label(pressed, name + "Price");
            button.mLocalizedDescriptionColoured = Label(pressed, name + "Description");
            button.mLocalizedTitleInactive = Label(inactive, name + "Title");
            button.mLocalizedPriceInactive = Label(inactive, name + "Price");
            button.mLocalizedDescriptionInactive = Label(inactive, name + "Description");
            return button;
        }

        static T CloseButton<T>(GameObject parent, string name) where T : GButton
        {
            T close = Button<T>(parent, name, 7f, 3f);
            close.transform.position += new Vector3(0f, 0f, -2f);
            Add<SpriteRenderer>(close.gameObject, "Sprite").sprite = BlankSprite();
            Set(close, "cam", UnityEngine.Camera.main);
            return close;
        }

        /// <summary>The shop: its first clip leaves it hidden, as the scene keeps it off screen; its show
        /// clip ends idle and its hide clip deactivates it. Its buttons take taps whenever it shows.</summary>
        static void BuildShop(GameObject menu)
        {
            new GameObject("Purchaser", typeof(Purchaser));
            InAppPurchasePanel shop = new GameObject("InAppPurchasePanel", typeof(InAppPurchasePanel)).GetComponent<InAppPurchasePanel>();
            Animator animator = shop.gameObject.AddComponent<Animator>();
            animator.Play("OffScreen");
            animator.OnParameter(null, "OffScreen", 0f, "SetInactive", "Hidden");
            animator.OnParameter("state", 1, 0.5f, "InAppPurchasePanelIdle", "Show");
            animator.OnParameter("state", 2, 0.5f, "SetInactive", "Hide");
            InAppPurchaseBackgroundPanel background = Add<InAppPurchaseBackgroundPanel>(shop.gameObject, "InAppPurchaseBackgroundPanel");
            background.gameObject.AddComponent<SpriteRenderer>().sprite = BlankSprite();
            background.cam = UnityEngine.Camera.main;
            IAPPurchaseButtons row = Add<IAPPurchaseButtons>(shop.gameObject, "IAPPurchaseButtons");
            row.cam = UnityEngine.Camera.main;
            row.inAppPurchaseBtns = new GameObject[5];
            for (int i = 0; i < row.inAppPurchaseBtns.Length; i++)
            {
                row.inAppPurchaseBtns[i] = ProductButton(row.gameObject, "PurchaseButton" + (i + 1), (PurchaseBtnTypes)i, -6f + 3f * i).gameObject;
            }
            CloseButton<ClosePurchasesButton>(shop.gameObject, "ClosePurchasesButton");

            ShoppingButtonMainMenu shopping = Button<ShoppingButtonMainMenu>(menu, "ShoppingButtonMainMenu", 7f, -4f);
            TotalBombsMainMenu bombs = Add<TotalBombsMainMenu>(menu, "TotalBombsMainMenu");
            bombs.mDisplayedBombsTMP = Label(bombs.gameObject, "TotalBombs");
            Child(bombs.gameObject, "Particles", typeof(ParticleSystem));
            TotalHeartsMainMenu hearts = Add<TotalHeartsMainMenu>(menu, "TotalHeartsMainMenu");
            hearts.mDisplayedHeartsTMP = Label(hearts.gameObject, "TotalHearts");
            Child(hearts.gameObject, "Particles", typeof(ParticleSystem));
            AddMenuButtons(menu, shopping);
        }

        /// <summary>The quick unlock offer, with the unlock product of each locked slot: its show clip
        /// ends idle, its hide clip deactivates it.</summary>
        static GButton[] BuildFastPurchasePanel(GameObject menu)
        {
            FastInAppPurchasePanel panel = Add<FastInAppPurchasePanel>(menu, "FastInAppPurchasePanel");
            Animator animator = Animated(panel.gameObject);
            animator.OnParameter("state", 1, 0.5f, "InAppPurchasePanelIdle", "Show");
            animator.OnParameter("state", 2, 0.5f, "SetInactive", "Hide");
            panel.fastPurchaseBackgroundLabel = Label(panel.gameObject, "FastPurchaseText");
            panel.fastPurchaseLevel2Obj = Child(panel.gameObject, "FastPurchaseLevel2");
            panel.fastPurchaseLevel3Obj = Child(panel.gameObject, "FastPurchaseLevel3");
            return new GButton[]
            {
                CloseButton<CloseFastPurchasesButton>(panel.gameObject, "CloseFastPurchasesButton"),
                ProductButton(panel.fastPurchaseLevel2Obj, "FastPurchaseLevel2Button", PurchaseBtnTypes.purchase4Btn, 0f),
                ProductButton(panel.fastPurchaseLevel3Obj, "FastPurchaseLevel3Button", PurchaseBtnTypes.purchase5Btn, 0f)
            };
        }
    }
}
