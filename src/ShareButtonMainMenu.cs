/*
 * Shares the game on a release inside the button. When Facebook reports a logged-in user,
 * FBScript's Share is used. Otherwise the code builds an Android ACTION_SEND intent of type
 * text/plain, holding the subject and body strings, and starts it from Unity's current activity.
 */
using UnityEngine;

public class ShareButtonMainMenu : GButton
{
    string subject = "Awesome game!";
    string body = "https://play.google.com/store/apps/details?id=com.BriroBex.FruityParadise";

    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            shareText();
        }
    }

    public void shareText()
    {
        if (Facebook.Unity.FB.IsLoggedIn == true)
        {
            Singleton<FBScript>.Instance.Share();
        }
        else
        {
            // AndroidJavaClass and AndroidJavaObject reach Java through JNI, so this branch works
            // only when the player runs on Android.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // Wrapping the intent in a chooser asks the user to pick the receiving app, titled
            // "Share Via", rather than sending it straight to a default app.
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", chooser);
        }
    }


}
