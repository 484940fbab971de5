using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Owns the full-screen ads: one shown when the player leaves the main menu for a slot, one when the
/// double game's wheel is taken away.
/// </summary>
public class AdmobInterstitial : Singleton<AdmobInterstitial>
{
	//Back To Game Interstitial
	InterstitialAd interstitialGame;
	//Double Game Interstitial
	InterstitialAd interstitialDoubleGame;

	public void ShowInterstitialAd()
	{
		interstitialGame = ShowInterstitial(interstitialGame, "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
	}

	public void ShowInterstitialDoubleGame()
	{
		interstitialDoubleGame = ShowInterstitial(interstitialDoubleGame, "YOUR_ADMOB_DOUBLE_GAME_INTERSTITIAL_AD_UNIT_ID");
	}

	/// <summary>
	/// The ad is requested the first time it is asked for and shown if it has loaded by then (a real
	/// one is still loading, so the first chance is skipped). A shown ad cannot be shown again, so
	/// the next one is requested at once; it is returned to be kept for the next call.
	/// </summary>
	InterstitialAd ShowInterstitial(InterstitialAd interstitial, string adUnitId)
	{
		if (interstitial == null)
		{
			interstitial = RequestInterstitial(adUnitId);
		}
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
			interstitial = RequestInterstitial(adUnitId);
		}
		return interstitial;
	}

	InterstitialAd RequestInterstitial(string adUnitId)
	{
		InterstitialAd interstitial = new InterstitialAd(adUnitId);

		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")  // Simulator.
			.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
			.Build();

		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		interstitial.LoadAd(request);
		return interstitial;
	}

	void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		print("RequestInterstitial OnAdLoaded event received.");
	}

	void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("RequestInterstitial Failed to load: " + args.Message);
	}
}
