/*
 * Ends a level in two steps: handlers on three other scripts' static events only set
 * SessionManager's flags, and Update turns the flags into the complete or failed dialog. Update
 * compares each flag with its dialog's activeSelf, so code elsewhere that sets or clears a flag,
 * such as UIHandler, gets the dialog shown or hidden. Completion is checked first, so if both
 * flags are set, failure waits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The gameplay screen: shows the level complete or failed dialog when SessionManager's flags turn
/// true, and leads back to the menus or replays.
/// </summary>
public class GamePlayManager : MonoBehaviour 
{
	public GameObject levelCompleteDialog;
	public GameObject levelFailedDialog;
	public Text gameOverReasonText;
	public UIHandler uiHandler;

	public delegate void SetHeaderFooter(bool val);
	public static event SetHeaderFooter OnSetHeaderFooter;

	public delegate void ShowLoading();
	public static event ShowLoading OnShowLoading;

	/// <summary>
	/// Subscribed only while enabled; the events are static, so without the removal in OnDisable a
	/// destroyed manager would still be called.
	/// </summary>
	void OnEnable()
	{
		ArcheryDamage.OnArcheryHit += CompleteLevel;
		PickUp.OnFoodEaten += CompleteLevel;
		EnemyAI.OnEnemyDeathReason += FailLevel;
	}

	void OnDisable()
	{
		ArcheryDamage.OnArcheryHit -= CompleteLevel;
		PickUp.OnFoodEaten -= CompleteLevel;
		EnemyAI.OnEnemyDeathReason -= FailLevel;
	}

	void Start()
	{
		if(OnSetHeaderFooter != null)
			OnSetHeaderFooter(false);
	}

	void Update()
	{
		if(SessionManager.isLevelComplete && !levelCompleteDialog.activeSelf)
		{
			LevelComplete();
		}
		// A respawn clears the flag, which hides the dialog and the common header again.
		else if(SessionManager.isLevelFailed != levelFailedDialog.activeSelf)
		{
			LevelFailed(SessionManager.isLevelFailed);
		}
	}

	void CompleteLevel()
	{
		SessionManager.isLevelComplete = true;
	}

	void FailLevel(string reason)
	{
		SessionManager.gameOverReason = reason;
		SessionManager.isLevelFailed = true;
	}

	void LevelComplete()
	{
		int unlocked = PlayerPrefs.GetInt(GameConstants.levelsUnlocked, 0);
		// Unlocks the next level only when the highest unlocked one is completed and it is not the
		// last: with levelsUnlocked 3, finishing level 3 saves 4, replaying level 1 saves nothing,
		// and at 14 of 15 it stays 14.
		if(SessionManager.currentLevel == unlocked && unlocked < SessionManager.totalLevels - 1)
			PlayerPrefs.SetInt(GameConstants.levelsUnlocked, unlocked + 1);

		uiHandler.SetControls(false);
		levelCompleteDialog.SetActive(true);
		if(OnSetHeaderFooter != null)
			OnSetHeaderFooter(true);
	}

	void LevelFailed(bool failed)
	{
		gameOverReasonText.text = SessionManager.gameOverReason;
		uiHandler.SetControls(!failed);
		levelFailedDialog.SetActive(failed);
		if(OnSetHeaderFooter != null)
			OnSetHeaderFooter(failed);
	}

	public void HomeClicked()
	{
		LeaveLevel(0, 1);
	}

	public void ReplayClicked()
	{
		LeaveLevel(3, 2);
	}

	/// <summary>
	/// Both flags are static and outlive the scene load, so they are cleared first or the next
	/// level would open a dialog at once.
	/// </summary>
	void LeaveLevel(int screen, int scene)
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		SessionManager.screenToLoad = screen;
		SessionManager.isLevelComplete = false;
		SessionManager.isLevelFailed = false;

		if(OnShowLoading != null)
			OnShowLoading();

		SceneManager.LoadScene(scene);
	}
}
