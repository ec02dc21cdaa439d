using UnityEngine;

/// <summary>
/// The game's calls into the ads service; no interstitial is shown once ads are removed.
/// </summary>
public class ConsoliPELDERIXUtills : MonoBehaviour 
{
	public static void showAd(int sceneIndex)
	{
		if(PlayerPrefs.GetInt(GameConstants.removeAds, 0) == 0)
			ConsoliAds.Instance.ShowInterstitial(sceneIndex);
	}

	public static void showRewardedVideo()
	{
		ConsoliAds.Instance.ShowRewardedVideo(0);
	}

	public static void removeAds()
	{
		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
	}

	public static void logScreen(string screenName)
	{
		ConsoliAds.Instance.LogScreen(screenName);
	}
}
