// Stand-ins for the ad and analytics services: no ad is loaded or shown; analytics print the
// screen's name.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool show) {}

	public void HideBannerAd() {}
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("analytics: screen " + title);
	}
}
