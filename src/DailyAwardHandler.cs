/*
 * Claiming adds 50 to the coin total saved under GameConstants.coins, pushes the new total to the
 * header display and hides the award panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DailyAwardHandler : MonoBehaviour {

	public HeaderFooter HF;

	public void ClaimAwardClicked ()
	{
		SoundManager.PlayFX (SoundManager.FX.Coin);
		PlayerPrefs.SetInt (GameConstants.coins, PlayerPrefs.GetInt(GameConstants.coins, 0) + 50);
		HF.TotalCoins = PlayerPrefs.GetInt(GameConstants.coins, 0);
		this.gameObject.SetActive (false);
	}

	public void playStampSound ()
	{
		
	}

	public void playScrollSound()
	{
		
	}
}
