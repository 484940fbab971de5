/*
 * Button that, on a release inside its area, asks the paytable panel to show its previous page.
 */
using UnityEngine;

public class BackButton : GButton
{
	public override void OnEventReleased(bool pointerInsideButtonArea)
	{
		base.OnEventReleased(pointerInsideButtonArea);
		if (pointerInsideButtonArea)
		{
			base.OnEventReleased(pointerInsideButtonArea);
			Singleton<PytablePanel>.Instance.ShowBackPaytablePage();
		}
	}
}
