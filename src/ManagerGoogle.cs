/*
 * Keeps one persistent instance that sets up billing and ads at Start and passes banner and
 * interstitial requests on to AdmobManager, skipping them while AdmobManager reports adverts
 * disabled. Interstitials are rate-limited by time. Static events tell listeners when an
 * interstitial is shown or closed and when ads get disabled; SceneLoader and PurchaseButton
 * subscribe to these.
 */
using UnityEngine;
using GooglePlayGames;

public class ManagerGoogle : MonoBehaviour
{
    #region Fields

    public static ManagerGoogle Instance;

    /// <summary>
    /// Starts at 0 and Time.time counts from startup, so with bannertime at 90 no interstitial can
    /// appear in the first 90 seconds.
    /// </summary>
    float last_time;
    float bannertime = 90f;

    #endregion

    #region Delegates

    public delegate void Callback();
    public static event Callback OnAdsDisabled;
    public static event Callback OnInterstitialShown;
    public static event Callback OnInterstitialClosed;

    #endregion
    #region Methods

    void Awake()
	{
		// A later copy leaves Instance unchanged and is not destroyed here.
		if (!Instance)
		{
			Instance = this;
			DontDestroyOnLoad (this);
		}
    }

    void Start()
    {
        Init();
    }

    public void Init()
	{
        BillingManager.Instance.MapSKU();
        BillingManager.Instance.Init();

        AdmobManager.Instance.Init(true, true);
    }

	public void InitFacebook()
	{
	}

	private void FacebookPost()
	{
	}
	
	public void FacebookButton()
	{
	}

    public void LoadInterstitialAd()
	{
	    AdmobManager.Instance.LoadBanner();
    }

    public bool ShowFullscreenBanner()
	{
        if(!IsAdmobDisabled())
        {
            float current_time = Time.time;
            // Example: if an interstitial was last shown at 100 s, a call at 150 s fails and one
            // at 190 s passes. If ShowInterstitial returns false, last_time stays put, so the next
            // call may try again at once.
            if(current_time - last_time >= bannertime)
            {
                if(AdmobManager.Instance.ShowInterstitial())
                {
                    last_time = current_time;
                    if(OnInterstitialShown != null)
                    {
                        OnInterstitialShown ();
                    }
                    return true;
                }
            }
        }
        return false;
    }

    public void OnFullscreenbannerClosed()
    {
        if (OnInterstitialClosed != null)
        {
            OnInterstitialClosed();
        }
    }

    public void HideSmallBanner ()
    {
        //Call it when don't need to show banner
        AdmobManager.Instance.HideBanner ();
    }

	public void ShowSmallBanner ()
	{
		//Call it when need to show banner
        if (!IsAdmobDisabled())
        {
           AdmobManager.Instance.ShowBanner();
        }
    }

    public void RepositionSmallBanner(AdmobAd.AdLayout layout)
    {
        if(!IsAdmobDisabled() && (AdmobManager.Instance.BannerAdPosition != layout))
        {
            AdmobAd.Instance().RepositionBannerAd (layout);
        }
	}

    public void DisableAdmob()
    {
        AdmobManager.Instance.DisableAllAds();
        if (OnAdsDisabled != null)
        {
            OnAdsDisabled();
        }
    }

    public bool IsAdmobDisabled()
    {
        return AdmobManager.Instance.isAdvertsDisabled;
    }

    #endregion


}
