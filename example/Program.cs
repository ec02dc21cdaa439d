/*
 * Runs the game without a device: Main registers both scene builders, loads scene 0, steps ten
 * seconds of game time, then quits, which saves PlayerPrefs. Scenes builds each scene's object
 * tree in code and fills the public fields the scripts read. Roots and screens start inactive and
 * are activated only after their fields are set, because activation runs Awake and OnEnable, which
 * read those fields. Screens left inactive wake later, when the game shows them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads the splash scene, runs the frames for a bounded game time, then
/// quits. Everything the game logs goes to standard output.
/// </summary>
public static class Program
{
	static int Main()
	{
		Scenes.Register();
		// Scene 0 is the splash; LoadScene destroys any root objects, then runs the builder
		// registered above, so Register must come first.
		Engine.LoadScene(0);
		// With the default 0.02 s step this is about 500 frames of game time, not wall-clock time.
		Engine.Run(10f);
		Engine.Quit();
		return 0;
	}
}

/// <summary>
/// The scenes the game starts with, wired as their inspectors would be: each object is wired while
/// inactive, then activated.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, Splash);
		Engine.RegisterScene(1, Menu);
	}

	static GameObject New(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// The component is added after parenting, so under an inactive ancestor its Awake waits for
	/// that ancestor's activation even when active is true.
	/// </summary>
	static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return New(name, parent, active).AddComponent<T>();
	}

	public static void Splash()
	{
		GameObject splash = new GameObject("Splash");
		splash.SetActive(false);
		// Loading is assigned before the root is activated, so SplashHandler's first messages
		// already see it.
		splash.AddComponent<SplashHandler>().loading = New("Loading", splash.transform, false);
		splash.SetActive(true);
	}

	public static void Menu()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.SetActive(false);
		Transform root = canvas.transform;
		GameManager manager = canvas.AddComponent<GameManager>();

		// One header and one footer child per screen: main menu, levels, weapons, gameplay. The
		// gameplay header holds the tutorial's and the level's.
		HeaderFooter header = Add<HeaderFooter>("HeaderFooter", root, false);
		// Set before the header wakes: HeaderFooter.Awake writes the saved coin count into this
		// text.
		header.coinsText = Add<Text>("Coins", header.transform);
		manager.commonHeaderFooter = header.gameObject;
		manager.headerSettings = New("Header", root).transform;
		manager.footerSettings = New("Footer", root).transform;
		for(int i = 0; i < 4; i++)
		{
			New("Header" + i, manager.headerSettings, false);
			New("Footer" + i, manager.footerSettings, false);
		}
		// GetChild(3) relies on the loop above creating Header0 to Header3 in that order.
		New("TutorialHeader", manager.headerSettings.GetChild(3), false);
		New("LevelHeader", manager.headerSettings.GetChild(3), false);

		manager.loading = New("Loading", root, false);
		manager.mainMenu = Add<MainMenu>("MainMenu", root, false).gameObject;
		LevelSelection levels = Add<LevelSelection>("LevelSelection", root, false);
		// Range 1..totalLevels gives Lock1 to Lock15, so locks[i] belongs to 0-based level i; with
		// levelsUnlocked 2, ShowLocks hides locks[0] to locks[2] and shows the other twelve.
		levels.locks = Enumerable.Range(1, SessionManager.totalLevels).Select(i => New("Lock" + i, levels.transform)).ToArray();
		manager.levelSelection = levels.gameObject;
		WeaponSelection shop = WeaponShop(root);
		manager.weaponSelection = shop.gameObject;
		manager.gamePlayManager = GamePlay(root).gameObject;
		DailyAwardHandler award = Add<DailyAwardHandler>("DailyAward", root, false);
		award.HF = header;
		manager.dailyAwardDialogue = award.gameObject;

		// Store, Sound and DailyReward stay active, so they wake with the canvas; the screens
		// sleep until shown.
		PELDERIXAdSdkHelper store = Add<PELDERIXAdSdkHelper>("Store", root);
		store.levelSelectionHandler = levels;
		store.weaponSelectionHandler = shop;
		store.removeAdsButton = New("RemoveAds", store.transform);
		store.unlockAllLevelsButton = New("UnlockAllLevels", store.transform);
		store.unlockAllGunsButton = New("UnlockAllGuns", store.transform);
		store.doubleHealth = New("DoubleHealth", store.transform);

		MySettings settings = Add<MySettings>("Settings", root, false);
		settings.musicSlider = Add<Slider>("Music", settings.transform);
		settings.soundSlider = Add<Slider>("Sound", settings.transform);
		settings.qualitySlider = Add<Slider>("Quality", settings.transform);

		SoundManager sound = Add<SoundManager>("Sound", root);
		sound.musicSource = Add<AudioSource>("Music", sound.transform);
		sound.fxSource = Add<AudioSource>("FX", sound.transform);
		// Clips follow enum order, so (int)FX.Coin, which is 1, picks the clip named Coin in
		// PlayFX.
		sound.fxClips = Clips(typeof(SoundManager.FX));
		sound.musicClips = Clips(typeof(SoundManager.Music));

		Add<DailyRewardManager>("DailyReward", root);
		// Wakes the canvas and each descendant whose own flag is active, parents first; screens
		// created inactive stay asleep.
		canvas.SetActive(true);
	}

	static AudioClip[] Clips(Type names)
	{
		return Enum.GetNames(names).Select(n => new AudioClip { name = n }).ToArray();
	}

	static WeaponSelection WeaponShop(Transform root)
	{
		WeaponSelection shop = Add<WeaponSelection>("WeaponSelection", root, false);
		Transform t = shop.transform;
		shop.sniperGuns = new GameObject[3];
		shop.sniperGunsData = new GameObject[3];
		shop.sniperGunsCostTexts = new Text[3];
		for(int i = 0; i < 3; i++)
		{
			shop.sniperGuns[i] = New("Gun" + (i + 1), t, false);
			shop.sniperGunsData[i] = New("GunData" + (i + 1), t, false);
			// Child 4 of each data panel is its price box.
			foreach(string part in new[] { "Damage", "Zoom", "ClipSize", "Range", "Price" })
				New(part, shop.sniperGunsData[i].transform);
			shop.sniperGunsCostTexts[i] = Add<Text>("Cost", shop.sniperGunsData[i].transform.GetChild(4));
		}
		// The gun arrays are parallel by index: gun 0 is free and owned from the start, guns 1 and
		// 2 cost 1500 and 3000 and start unowned.
		shop.sniperGunsCost = new[] { 0, 1500, 3000 };
		shop.sniperGunsStatus = new[] { true, false, false };
		shop.sniperGunEquipStatus = new bool[3];
		shop.buyDialog = New("BuyDialog", t, false);
		shop.notEnoughCoinsDialog = New("NotEnoughCoinsDialog", t, false);
		shop.gunPurchasedDialog = New("GunPurchasedDialog", t, false);
		shop.nextButton = New("Next", t);
		shop.previousButton = New("Previous", t);
		shop.buyButton = New("Buy", t);
		shop.equipButton = New("Equip", t);
		shop.equippedButton = New("Equipped", t);
		shop.unlockAllButton = New("UnlockAll", t);
		shop.backButton = New("Back", t);
		shop.lockBG = Add<Image>("LockBG", t).gameObject;
		return shop;
	}

	static GamePlayManager GamePlay(Transform root)
	{
		GamePlayManager gamePlay = Add<GamePlayManager>("GamePlay", root, false);
		gamePlay.uiHandler = gamePlay.gameObject.AddComponent<UIHandler>();
		gamePlay.uiHandler.controls = New("Controls", gamePlay.transform);
		gamePlay.levelCompleteDialog = New("LevelComplete", gamePlay.transform, false);
		gamePlay.levelFailedDialog = New("LevelFailed", gamePlay.transform, false);
		gamePlay.gameOverReasonText = Add<Text>("Reason", gamePlay.levelFailedDialog.transform);
		return gamePlay;
	}
}
