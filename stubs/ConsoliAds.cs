// Stand-in for the ConsoliAds ads service: no ad is fetched or shown. An interstitial and a screen log
// are written to the log, and a rewarded video counts as watched at once.
using UnityEngine;

public class ConsoliAds
{
	public delegate void RewardedVideoAdShown();
	public static event RewardedVideoAdShown onRewardedVideoAdShownEvent;

	static ConsoliAds instance;

	public static ConsoliAds Instance
	{
		get
		{
			if (instance == null)
				instance = new ConsoliAds();
			return instance;
		}
	}

	public string productName = "Sniper";

	public string MoreFunURL()
	{
		return "https://play.google.com/store/apps/developer?id=SamplePub";
	}

	public string RateUsURL()
	{
		return "https://play.google.com/store/apps/details?id=com.ixvorio.monster.assassin.sniper.shooter";
	}

	public void LogScreen(string screenName)
	{
		Debug.Log("ConsoliAds.LogScreen " + screenName);
	}

	public void ShowInterstitial(int sceneIndex)
	{
		Debug.Log("ConsoliAds.ShowInterstitial " + sceneIndex);
	}

	public void ShowRewardedVideo(int sceneIndex)
	{
		Debug.Log("ConsoliAds.ShowRewardedVideo " + sceneIndex);
		if (onRewardedVideoAdShownEvent != null)
			onRewardedVideoAdShownEvent();
	}
}
