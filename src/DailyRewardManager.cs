using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Adds up time across sessions in GameConstants.difference and shows the daily reward once that
/// total passes 23 hours.
/// </summary>
public class DailyRewardManager : MonoBehaviour {

	public delegate void ClaimReward();
	public static event ClaimReward OnClaimReward;

	DateTime	currentDate;
	DateTime	oldDate;

	void Awake ()
	{
		if (PlayerPrefs.GetInt(GameConstants.playingForTheFirstTime, 0) == 0) {
			PlayerPrefs.SetInt (GameConstants.playingForTheFirstTime, 1);
			StartCoroutine (ShowDailyAward ());
		}
		//Check for the first time the game start before calling daily award
		if (GameConstants.adjustTimer == false) {
			GameConstants.adjustTimer = true;
			GameConstants.gameStartTime = System.DateTime.Now.ToBinary ();
		}
		currentDate = System.DateTime.Now;
		// With no saved quit time the default is now, giving a zero gap.
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString", System.DateTime.Now.ToBinary().ToString()));
		oldDate = DateTime.FromBinary(temp);

		TimeSpan difference = currentDate.Subtract(oldDate);
	
		// The key spells differnce and must stay so, or saved totals are lost.
		TimeSpan savedDifference = TimeSpan.Parse (PlayerPrefs.GetString("differnce", difference.ToString()));
		GameConstants.difference = savedDifference;
		GameConstants.difference += difference;

		Debug.Log (GameConstants.difference.Hours);

		if (GameConstants.difference.TotalHours > 23) 
		{
			
			Debug.Log ("Claim Reward");
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " Daily Reward Claimed ");
			// Subtracting the value from itself resets the total to zero after a claim. It is saved
			// with the time, so loading this scene again in the same run does not show it again.
			GameConstants.difference -= GameConstants.difference;
			PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString());
			PlayerPrefs.SetString ("differnce", GameConstants.difference.ToString());
			StartCoroutine (ShowDailyAward ());
		} 
	}

	void OnApplicationQuit ()
	{
		// Adds this session's length and saves the quit time. For example, 20 h saved plus 4 h
		// away gives 24 h, which is over 23, so the reward shows.
		currentDate				   = System.DateTime.Now;
		oldDate 				   = DateTime.FromBinary(GameConstants.gameStartTime);
		TimeSpan difference = currentDate.Subtract(oldDate);
		GameConstants.difference += difference;
		Debug.Log(GameConstants.difference);
		PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString());
		PlayerPrefs.SetString ("differnce", GameConstants.difference.ToString());

	}

	IEnumerator ShowDailyAward()
	{
		yield return new WaitForSeconds (1.0f);
		if(OnClaimReward != null)
			OnClaimReward ();
	}
}
