/*
 * On a release inside, marks the game as rated on the store through GameDataManager, then opens a
 * store listing with Application.OpenURL.
 */
using UnityEngine;

public class OtherGamesButton : GButton
{
    public override void OnEventReleased(bool pointerInsideButtonArea)
    {
        base.OnEventReleased(pointerInsideButtonArea);
        if (pointerInsideButtonArea)
        {
            OpenOtherGameBtn();
        }
    }

    public void OpenOtherGameBtn()
    {
        Singleton<GameDataManager>.Instance.SetGameRatedOnStore();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.RaldavanGames.FrostyChristmas");
    }
}
