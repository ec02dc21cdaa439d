using UnityEngine;

/// <summary>
/// Levels are 0-based here; a level is playable up to the saved levelsUnlocked index, and locks holds
/// one lock object per level.
/// </summary>
public class LevelSelection : MonoBehaviour 
{
	public GameObject[] locks;

	public delegate void ShowLoading();
	public static event ShowLoading OnShowLoading;

	public delegate void ShowMainMenu();
	public static event ShowMainMenu OnShowMainMenu;

	public delegate void ShowWeaponSelection(int gun);
	public static event ShowWeaponSelection OnShowWeaponSelection;

	void OnEnable()
	{
		ShowLocks();
	}

	void ShowLocks()
	{
		int unlocked = PlayerPrefs.GetInt(GameConstants.levelsUnlocked, 0);
		for(int i = 0; i < locks.Length; i++)
		{
			locks[i].SetActive(i > unlocked);
		}
	}

	public void BackClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		SessionManager.screenToLoad = 0;

		if(OnShowLoading != null)
			OnShowLoading();
		if(OnShowMainMenu != null)
			OnShowMainMenu();

		gameObject.SetActive(false);
	}

	public void LevelClicked(int level)
	{
		if(level > PlayerPrefs.GetInt(GameConstants.levelsUnlocked, 0))
			return;

		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		SessionManager.currentLevel = level;
		// chopperScript reads the level number, counted from 1.
		PlayerPrefs.SetInt(GameConstants.currentLevel, level + 1);
		SessionManager.screenToLoad = 2;

		if(OnShowLoading != null)
			OnShowLoading();
		if(OnShowWeaponSelection != null)
			OnShowWeaponSelection(1);

		gameObject.SetActive(false);
	}

	public void OnUnlockAllLevelsPurchased()
	{
		PlayerPrefs.SetInt(GameConstants.levelsUnlocked, SessionManager.totalLevels - 1);
		ShowLocks();
	}
}
