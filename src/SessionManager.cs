using UnityEngine;

/// <summary>
/// State of the running session, shared by the menus and gameplay. Only gunNo and isTutorial start
/// from saved values.
/// </summary>
public class SessionManager : MonoBehaviour {

	public static string gameOverReason;
	public static bool isLevelFailed;
	public static bool isLevelComplete;
	public static int currentLevel;
	public static int screenToLoad;
	public static bool isTutorial = PlayerPrefs.GetInt(GameConstants.tutorial, 0) == 0;
	public static int noOfHeadshots;
	public static int totalLevels = 15;
	public static bool isDoubleHealth;
	public static int gunNo = PlayerPrefs.GetInt(GameConstants.gun, 0);
}
