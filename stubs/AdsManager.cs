// Stand-in for the game's ad service, which is not rebuilt: it prints the ads that would be shown.
using System;

public class AdsManager
{
	public static AdsManager instance = new AdsManager ();
	bool bannerShown;

	public void InitAllAds ()
	{
		bannerShown = true;
		Console.WriteLine ("Ads: started, banner shown");
	}

	/// <summary>Called every frame by GameControl, so it prints only when a banner was up.</summary>
	public void HideBanner ()
	{
		if (bannerShown)
			Console.WriteLine ("Ads: banner hidden");
		bannerShown = false;
	}

	public void ShowInterstitial () { Console.WriteLine ("Ads: interstitial shown"); }
	public void ShowChartBoost () { Console.WriteLine ("Ads: Chartboost ad shown"); }
}
