using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Owns the main-menu banner, taken off while a menu panel covers it or a slot scene loads.
/// </summary>
public class AdmobScript : Singleton<AdmobScript>
{
	//Main Menu Banner
	BannerView bannerViewMenu;

	void RequestMenuBanner()
	{
		string adUnitId = "YOUR_ADMOB_MENU_BANNER_AD_UNIT_ID";

		// The standard 320 x 50 dp banner.
		AdSize adSize = new AdSize(320, 50);
		bannerViewMenu = new BannerView(adUnitId, adSize, AdPosition.Top);

		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")  // Simulator.
			.AddTestDevice("YOUR_TEST_DEVICE_ID_1")
			.Build();

		bannerViewMenu.OnAdLoaded += HandleOnAdLoaded;
		bannerViewMenu.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		bannerViewMenu.LoadAd(request);
	}

	public void ShowMenuBanner()
	{
		// The banner is created lazily the first time it must be shown.
		if (bannerViewMenu != null)
		{
			bannerViewMenu.Show();
		}
		else
		{
			RequestMenuBanner();
		}
	}

	public void RemoveMenuBanner()
	{
		// Removing before any request is a no-op; the banner is kept hidden for ShowMenuBanner.
		if (bannerViewMenu != null)
		{
			bannerViewMenu.Hide();
		}
	}

	void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		print("RequestMenuBanner OnAdLoaded event received.");
	}

	void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("RequestMenuBanner  Failed to load: " + args.Message);
	}
}
