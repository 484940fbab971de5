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
		// Opens a fixed store page for another game.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.RaldavanGames.FrostyChristmas");
    }
}
