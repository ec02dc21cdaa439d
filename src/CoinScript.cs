/*
 * Plays the click sound and hides its own object when the cross button is clicked.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour 
{
	public void CrossButtonClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		gameObject.SetActive(false);

	}
}
