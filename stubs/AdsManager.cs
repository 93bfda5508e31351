// Stand-in for the ads service and the app store's rating page (outside code): prints what would be shown.
using UnityEngine;

public static class AdsManager {
	public static void ShowChartboostInterstitial () { Debug.Log("Ads: an interstitial ad would be shown"); }
	public static void RateUs () { Debug.Log("Store: the rating page would open"); }
}
