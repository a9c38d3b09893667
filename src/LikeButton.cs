using UnityEngine;

public class LikeButton : MonoBehaviour {

	public string ios_app_alias = string.Empty ;
	public string wp_app_alias = string.Empty ;

	private string android_market_app_url ="market://details?id=";
	private string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
	private string wp_market_app_url = "ms-windows-store:navigate?appid=";

    public void Action()
    {
		string URL = GetAppMarketURL();
		if(!string.IsNullOrEmpty(URL))
			Application.OpenURL(URL);
    }

	public string GetAppMarketURL()
	{
		string URL = string.Empty;
		switch(GetPlatform())
		{
		case 0: URL = android_market_app_url + Application.bundleIdentifier;break;
		case 1: URL = ios_market_app_url + this.ios_app_alias;break;
		case 2: URL = wp_market_app_url + this.wp_app_alias; break;
		}
		return URL;
	}

	public static int GetPlatform()
	{
		int retVal = 0;

		//If android detection is needed
		#if UNITY_ANDROID
		retVal = 0;
		//If iOS detection is needed
		#elif UNITY_IPHONE
		retVal = 1;
		//If Windows Phone 8 detection is needed
		#elif UNITY_WP8
		retVal = 2;
		#endif
		return retVal;
	}
}
