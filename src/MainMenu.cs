/*
 * Play button: records screen 1 as the one to load, raises the loading and level selection events
 * for their listeners, then hides the main menu.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public delegate void ShowLoading();
	public static event ShowLoading OnShowLoading;

	public delegate void ShowLevelSelection();
	public static event ShowLevelSelection OnShowLevelSelection;

	public void PlayClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		SessionManager.screenToLoad = 1;

		if(OnShowLoading != null)
			OnShowLoading();
		if(OnShowLevelSelection != null)
			OnShowLevelSelection();

		gameObject.SetActive(false);
	}
}
