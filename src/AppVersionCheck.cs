/*
 * One second after Start, compares the hard-coded app version with the version GameDataManager
 * stored; if it is higher, shows a reward message and stores the new version, so the reward
 * appears once per version.
 */
using UnityEngine;

public class AppVersionCheck : Singleton<AppVersionCheck>
{   
	private bool currentAppUpdated = false;
	private int currentAppVersion = 12; //Current version of this app

	public int GetCurrentAppVersion()
	{
		return currentAppVersion;
	}

	public bool IsAppUpdate()
	{
		if (currentAppVersion > GameDataManager.Instance.GetAppVersionStored() || currentAppUpdated)
			return true;
		return false;
	}

	void Start()
	{
		//Check app version with a delay
		Invoke("CheckIfUpdate",1f);
	}

	private void CheckIfUpdate()
	{
		if (currentAppVersion > GameDataManager.Instance.GetAppVersionStored())
		{
			// Keeps IsAppUpdate true for this session once the stored version is raised below.
			currentAppUpdated = true;
			ModalAlert.Instance.ShowModalMessage("Thank you for updating. Here is your reward: <color=yellow>\n" + 50000 + " coins!</color>", "Update Reward", 50000, 0, 0);
			GameDataManager.Instance.SetAppVersionStored(currentAppVersion);
		}
	}
}
