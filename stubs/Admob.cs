// Stand-in for the AdMob ads plugin (AdmobManager, AdmobAd), not rebuilt: no ad is served here, and each
// call prints what the ad would do.
using UnityEngine;

public class AdmobManager
{
	public static AdmobManager Instance = new AdmobManager();
	public bool isAdvertsDisabled;
	public bool bannerShown;
	public AdmobAd.AdLayout BannerAdPosition = AdmobAd.AdLayout.Top_Centered;

	public void Init(bool banner, bool interstitial)
	{
		Debug.Log("Ads: init, banner " + banner + ", interstitial " + interstitial);
	}

	public void LoadBanner()
	{
		Debug.Log("Ads: load");
	}

	public void ShowBanner()
	{
		bannerShown = true;
		Debug.Log("Ads: banner shown at " + BannerAdPosition);
	}

	public void HideBanner()
	{
		bannerShown = false;
		Debug.Log("Ads: banner hidden");
	}

	public void DisableAllAds()
	{
		isAdvertsDisabled = true;
		Debug.Log("Ads: all disabled");
		HideBanner();
	}

	// The interstitial is shown and closed at once.
	public bool ShowInterstitial()
	{
		Debug.Log("Ads: interstitial shown and closed");
		ManagerGoogle.Instance.OnFullscreenbannerClosed();
		return true;
	}
}

public class AdmobAd
{
	public enum AdLayout { Top_Centered, Bottom_Centered }

	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void RepositionBannerAd(AdLayout layout)
	{
		AdmobManager.Instance.BannerAdPosition = layout;
		Debug.Log("Ads: banner moved to " + layout);
	}
}
