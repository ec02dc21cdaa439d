/*
 * Gameplay buttons that change only the controls and SessionManager's flags;
 * GamePlayManager.Update shows or hides the dialogs from those flags.
 */
using UnityEngine;

public class UIHandler : MonoBehaviour 
{
	public GameObject controls;

	public void SetControls(bool val)
	{
		controls.SetActive(val);
	}

	public void WatchVideoToSkipLevel()
	{
		SessionManager.isLevelComplete = true;
	}

	public void RespawnNow()
	{
		SessionManager.isLevelFailed = false;
		SetControls(true);
	}
}
