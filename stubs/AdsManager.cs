// Stand-in for the ad networks (Unity Ads, the AdMob interstitial, Heyzap): no SDK, each call logs
// the ad that would show.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void showUnity() { Debug.Log("Ad: Unity video"); }
	public void ShowInterstitail() { Debug.Log("Ad: AdMob interstitial"); }
	public void showHeyzap() { Debug.Log("Ad: Heyzap"); }
}
