/*
 * Handlers for the about panel's buttons: each plays the click sound first, then either opens an
 * external page with Application.OpenURL or, for the cross button, hides the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AboutUs : MonoBehaviour {

	public void FB()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		Application.OpenURL("https://www.facebook.com/samplepub");
	}

	public void YT()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		Application.OpenURL("https://www.youtube.com/user/samplepub");
	}

	public void GPlus()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		Application.OpenURL("https://plus.google.com/+SamplePub");
	}

	public void TW()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		Application.OpenURL("https://twitter.com/SamplePub/");
	}

	public void MoreAppsButtonClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		// The address is asked of ConsoliAds at click time, so it is whatever that library returns
		// at that moment.
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}

	public void PrivacyPolicyClicked()
	{

		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		Application.OpenURL("http://samplepub.example/privacy/");
	}

	public void CrossButtonClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		// Deactivates the object this component sits on, so the panel and all its children hide
		// together.
		this.gameObject.SetActive (false);
	}

}
