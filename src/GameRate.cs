using UnityEngine;

/// <summary>
/// Holds the play scene's rate button, which BigWinController brings up after a win.
/// </summary>
public class GameRate : MonoBehaviour
{
	[SerializeField]
	private GameObject rateButton;

	public void ShowRateButton()
	{
		rateButton.SetActive(true);
	}
}
