/*
 * Switches between menu screens by turning panel objects on when the screen scripts, the gameplay
 * manager and the daily reward manager raise their static events. OnEnable subscribes the handlers
 * and OnDisable removes the same ones, so events stop reaching this manager while it is disabled.
 * Awake picks the first screen from SessionManager.screenToLoad. The same value also picks which
 * header and footer child stays visible.
 */
using UnityEngine;
using System.Collections;
public class GameManager:MonoBehaviour
{
	public GameObject mainMenu,levelSelection,weaponSelection;
	public GameObject commonHeaderFooter;
	public GameObject gamePlayManager;
	public GameObject dailyAwardDialogue;
	public GameObject loading;
	public Transform headerSettings,footerSettings;
	void OnEnable()
	{
		MainMenu.OnShowLoading+=ShowLoading;
		MainMenu.OnShowLevelSelection+=ShowLevelSelection;
		LevelSelection.OnShowLoading+=ShowLoading;
		LevelSelection.OnShowMainMenu+=ShowMainMenu;
		LevelSelection.OnShowWeaponSelection+=ShowWeaponSelection;
		WeaponSelection.OnShowLoading+=ShowLoading;
		WeaponSelection.OnShowMainMenu+=ShowMainMenu;
		WeaponSelection.OnShowLevelSelection+=ShowLevelSelection;
		GamePlayManager.OnSetHeaderFooter+=SetCommonHeader;
		GamePlayManager.OnShowLoading+=ShowLoading;
		DailyRewardManager.OnClaimReward+=OnClaimReward;
	}
	void OnDisable()
	{
		MainMenu.OnShowLoading-=ShowLoading;
		MainMenu.OnShowLevelSelection-=ShowLevelSelection;
		LevelSelection.OnShowLoading-=ShowLoading;
		LevelSelection.OnShowMainMenu-=ShowMainMenu;
		LevelSelection.OnShowWeaponSelection-=ShowWeaponSelection;
		WeaponSelection.OnShowLoading-=ShowLoading;
		WeaponSelection.OnShowMainMenu-=ShowMainMenu;
		WeaponSelection.OnShowLevelSelection-=ShowLevelSelection;
		GamePlayManager.OnSetHeaderFooter-=SetCommonHeader;
		GamePlayManager.OnShowLoading-=ShowLoading;
		DailyRewardManager.OnClaimReward-=OnClaimReward;
	}
	void Awake()
	{
		ShowLoading();
		SetCommonHeader (true);
		// The values 0 to 3 map to main menu, level selection, weapon selection with gun 1, and
		// gameplay. Any other value leaves only loading and the header showing.
		if (SessionManager.screenToLoad ==0) ShowMainMenu();
		else if (SessionManager.screenToLoad ==1) ShowLevelSelection();
		else if (SessionManager.screenToLoad ==2) ShowWeaponSelection (1);
		else if (SessionManager.screenToLoad ==3) ShowGamePlay();

		Debug.Log("total coins "+PlayerPrefs.GetInt (GameConstants.coins,0));
	}
	void Start()
	{
		SoundManager.SetMusic (SoundManager.Music.MainMenu,SoundManager.MusicState.Play);
	}
	void SetCommonHeader(bool val)
	{
		commonHeaderFooter.SetActive (val);
	}
	void ChangeHeaderFooterData()
	{
		// The loop counts only header children, so the footer needs at least that many. For
		// example, screenToLoad 2 leaves just the third child of each visible.
		for (int i = 0; i < headerSettings.childCount; i++)
		{
			headerSettings.GetChild (i).gameObject.SetActive (false);
					footerSettings.GetChild (i).gameObject.SetActive (false);
		}

			// screenToLoad must be a valid child index for both header and footer.
			headerSettings.GetChild (SessionManager.screenToLoad).gameObject.SetActive (true);
		footerSettings.GetChild (SessionManager.screenToLoad).gameObject.SetActive (true);
	}
	void ShowMainMenu()
	{
		mainMenu.SetActive (true);
		// The ad call runs in a coroutine after a 2-second wait, so the menu shows first.
		StartCoroutine(showBackToMenuAd(2.0f));
		ChangeHeaderFooterData();
	}
	void ShowLevelSelection()
	{
		levelSelection.SetActive (true);
		ChangeHeaderFooterData();
	}
	void ShowWeaponSelection(int gunNo)
	{
		weaponSelection.GetComponent<WeaponSelection> ().SelectedGun=gunNo;
		mainMenu.SetActive (false);
		weaponSelection.SetActive (true);
		ChangeHeaderFooterData();
	}
	void ShowGamePlay()
	{
		gamePlayManager.SetActive (true);
		if(SessionManager.isTutorial)
		{
			// A tutorial run turns on child 0 of the current header entry, otherwise child 1. The
			// call below resets only the top-level children, so these stay on.
			headerSettings.GetChild(SessionManager.screenToLoad).GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			headerSettings.GetChild(SessionManager.screenToLoad).GetChild(1).gameObject.SetActive(true);
		}
		
		ChangeHeaderFooterData();

	}
	void ShowLoading()
	{
		loading.SetActive (true);
	}
	IEnumerator showBackToMenuAd(float delay)
	{

		yield return new WaitForSeconds(delay);

		ConsoliPELDERIXUtills.showAd(1);
	}
	void OnClaimReward()
	{
		dailyAwardDialogue.SetActive (true);
	}
}
