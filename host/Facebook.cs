// The Facebook parts of the scene, built in code: the script that signs in on a root object, the
// menu's logged-out part with the login button and its logged-in part with the welcome button and the
// profile picture, the share button, and the start message that offers the login.
using Prefabs;
using TMPro;
using UnityEngine;
using static Host.Wiring;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>A menu button whose normal and pressed looks carry the same text.</summary>
        static T TextButton<T>(GameObject parent, string name, float x, float y, out GameObject normal, out GameObject pressed) where T : GButton
        {
            T button = Button<T>(parent, name, x, y);
            normal = Label(button.gameObject, name + "Text").gameObject;
            pressed = Label(button.gameObject, name + "TextPressed").gameObject;
            Set(button, "_spriteActive", normal);
            Set(button, "_spritePressed", pressed);
            return button;
        }

        static void BuildFacebook(GameObject menu, GameObject modals)
        {
            FBScript facebook = new GameObject("FBScript", typeof(FBScript)).GetComponent<FBScript>();
            facebook.LoggedOut = Child(menu, "LoggedOut");
            MessageButtonMainMenu login = TextButton<MessageButtonMainMenu>(facebook.LoggedOut, "LoginWithFacebookButton", -3f, 4f, out facebook.LoginWithFBMessageNormal, out facebook.LoginWithFBMessagePressed);
            login.mhand = Hand(login.gameObject);
            facebook.LoginWithFBPressHelperHand = login.mhand.gameObject;
            facebook.LoggedIn = Child(menu, "LoggedIn");
            WellcomeMessageBtnMainMenu welcome = TextButton<WellcomeMessageBtnMainMenu>(facebook.LoggedIn, "WellcomeMessageButton", -3f, 4f, out facebook.WellcomeMessageNormal, out facebook.WellcomeMessagePressed);
            welcome.mhand = Hand(welcome.gameObject);
            GameObject picture = Child(facebook.LoggedIn, "ProfilePicture");
            facebook.ProfilePic = Child(picture, "ProfilePic", typeof(UnityEngine.UI.Image));
            picture.SetActive(false);
            AddMenuButtons(menu, login, welcome, Button<ShareButtonMainMenu>(menu, "ShareButtonMainMenu", 5f, -4f));

            LoginWithFacebookStartMsg start = Add<LoginWithFacebookStartMsg>(modals, "LoginWithFacebookStartMsg");
            Set(start, "animator", Animated(start.gameObject));
            UIText(start.gameObject, "LoginWithFacebookStartText").text = "Login with Facebook!";
            UIButton(start.gameObject, "StartMsgLoginButton", start.LoginWithFacebook);
            UIButton(start.gameObject, "StartMsgCancelButton", start.Cancel);
            start.gameObject.SetActive(false);
            Set(facebook, "mLoginWithFacebookStartMsg", start);
        }
    }
}
