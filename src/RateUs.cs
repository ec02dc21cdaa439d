/*
 * Shows a rate prompt with three buttons, each of which plays the click sound and closes the
 * panel. Rate and Never both set the rateUs PlayerPrefs key to 1, and Rate also opens the URL
 * returned by RateUsURL; Not Now leaves the key unchanged.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

    public void RateUsClicked()
    {
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        PlayerPrefs.SetInt(GameConstants.rateUs, 1);
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        gameObject.SetActive(false);
    }

    public void NotNowClicked()
    {
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		gameObject.SetActive(false);
    }

    public void NeverClicked()
    {
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		PlayerPrefs.SetInt(GameConstants.rateUs, 1);
        gameObject.SetActive(false);
    }
}
