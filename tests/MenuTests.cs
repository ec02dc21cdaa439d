/*
 * Tests that drive the menu screens, shop, store, ads, daily award and settings through the test
 * harness, checking visible state, saved player prefs and logged platform calls. Most tests open
 * the menu with Menu(n) and then call the same click handlers the UI buttons use. Several tests
 * call Engine.Quit and Restart to show that values written in one run are read back in the next.
 * Each test's setup is local to it, and handlers added to static events are removed again before
 * the test ends.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootWaitsFiveSecondsThenPlaysTheSplashAndOpensTheMenu()
	{
		// The 4.9 and 0.2 second steps fall either side of the five-second wait, so the launch
		// scene must still exist at 4.9 seconds and be gone at 5.1.
		Scenes.Register();
		Add<LaunchScene>("Launch");
		Run(4.9f);
		Assert.NotNull(Find<LaunchScene>());
		Run(0.2f);
		Assert.Null(Find<LaunchScene>());
		// The splash movie is requested through the logged platform call before the menu's
		// GameManager is found.
		Assert.True(Logged("PlayFullScreenMovie BRAVAREN.mp4"));
		Assert.NotNull(Find<GameManager>());
	}

	[Fact]
	public void MenuOpensItsScreensWithTheirHeaderAndFollowsTheMainMenuWithAnAd()
	{
		GameManager menu = Menu(0);
		// Header children are indexed per screen: child 0 goes with the main menu, child 1 with
		// level selection, and child 2 with weapon selection.
		Assert.True(menu.mainMenu.activeSelf && menu.loading.activeSelf && menu.headerSettings.GetChild(0).gameObject.activeSelf);
		Assert.True(SoundManager.Instance.musicSource.isPlaying);
		Assert.Equal("MainMenu", SoundManager.Instance.musicSource.clip.name);
		menu.mainMenu.GetComponent<MainMenu>().PlayClicked();
		Assert.True(menu.levelSelection.activeSelf && menu.headerSettings.GetChild(1).gameObject.activeSelf);
		Assert.False(menu.mainMenu.activeSelf || menu.headerSettings.GetChild(0).gameObject.activeSelf);
		menu.levelSelection.GetComponent<LevelSelection>().BackClicked();
		Assert.True(menu.mainMenu.activeSelf && menu.footerSettings.GetChild(0).gameObject.activeSelf);
		// No interstitial is requested at the moment of returning to the main menu; the request
		// only appears after the two-second run.
		Assert.False(Logged("ShowInterstitial"));
		Run(2f);
		Assert.True(Logged("ConsoliAds.ShowInterstitial 1"));
	}

	[Fact]
	public void NoInterstitialOnceAdsAreRemoved()
	{
		// Ads are removed before the menu opens, so the three seconds of running are more than the
		// delay that produced an interstitial in the previous test.
		ConsoliPELDERIXUtills.removeAds();
		Menu(0);
		Run(3f);
		Assert.False(Logged("ShowInterstitial"));
	}

	[Fact]
	public void OnlyUnlockedLevelsCanBeChosenUntilAllAreBought()
	{
		// With levelsUnlocked set to 2, indices 0 to 2 are open and index 3 still shows its lock.
		PlayerPrefs.SetInt(GameConstants.levelsUnlocked, 2);
		GameManager menu = Menu(1);
		LevelSelection levels = menu.levelSelection.GetComponent<LevelSelection>();
		Assert.Equal(new[] { false, false, false, true }, levels.locks.Take(4).Select(l => l.activeSelf));
		// Clicking locked level 3 leaves level selection open and currentLevel at 0.
		levels.LevelClicked(3);
		Assert.True(menu.levelSelection.activeSelf);
		Assert.Equal(0, SessionManager.currentLevel);
		levels.LevelClicked(2);
		Assert.Equal(2, SessionManager.currentLevel);
		// The session keeps the zero-based index 2, while prefs store 3, one higher.
		Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.currentLevel));
		Assert.True(menu.weaponSelection.activeSelf && menu.headerSettings.GetChild(2).gameObject.activeSelf);
		levels.OnUnlockAllLevelsPurchased();
		Assert.All(levels.locks, l => Assert.False(l.activeSelf));
		// After the unlock-all purchase, every lock is hidden and levelsUnlocked becomes
		// totalLevels - 1.
		Assert.Equal(SessionManager.totalLevels - 1, PlayerPrefs.GetInt(GameConstants.levelsUnlocked));
	}

	[Fact]
	public void WeaponShopBuysWithEnoughCoinsEquipsAndStartsPlaying()
	{
		// Worked numbers: 2000 coins minus the second gun's price leaves 500, so that gun costs
		// 1500. The 500 left is too little for the third gun.
		PlayerPrefs.SetInt(GameConstants.coins, 2000);
		WeaponSelection shop = Menu(2).weaponSelection.GetComponent<WeaponSelection>();
		// On the first gun there is nothing before it, so the previous button is hidden.
		Assert.False(shop.previousButton.activeSelf);
		shop.NextClicked();
		Assert.True(shop.sniperGuns[1].activeSelf && shop.previousButton.activeSelf && shop.buyButton.activeSelf);
		shop.BuyClicked();
		shop.BuyYesClicked();
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.gun2));
		Assert.Equal("500", HeaderFooter.Instance.coinsText.text);
		Assert.True(shop.gunPurchasedDialog.activeSelf && shop.equipButton.activeSelf);
		shop.EquipClicked();
		Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.gun));
		Assert.True(shop.equippedButton.activeSelf);
		shop.NextClicked();
		// The third gun is the last, so the next button hides.
		Assert.False(shop.nextButton.activeSelf);
		shop.BuyYesClicked();
		Assert.True(shop.notEnoughCoinsDialog.activeSelf);
		// The refused purchase neither marks gun3 as owned nor changes the 500 coins.
		Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.gun3));
		Assert.Equal(500, HeaderFooter.Instance.TotalCoins);
		shop.PreviousClicked();
		Assert.True(shop.nextButton.activeSelf && shop.sniperGuns[1].activeSelf);
		Assert.False(shop.sniperGuns[2].activeSelf);
		// Unlock-all-guns marks gun3 as owned and hides both the unlock-all and buy buttons.
		shop.OnUnlockAllGunsPurchased();
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.gun3));
		Assert.False(shop.unlockAllButton.activeSelf || shop.buyButton.activeSelf);
		// Scene index 2 is registered to the menu scene before StartPlayingGame runs, so the load
		// after the next frame yields a GameManager with gameplay active.
		Engine.RegisterScene(2, Scenes.Menu);
		shop.StartPlayingGame();
		Frame();
		Assert.True(Find<GameManager>().gamePlayManager.activeSelf);
	}

	[Fact]
	public void EquippedGunIsRememberedInTheNextRun()
	{
		// Equipping the first gun must survive a quit and restart, read back as equip status
		// [true, false, false].
		Menu(2).weaponSelection.GetComponent<WeaponSelection>().EquipClicked();
		Engine.Quit();
		Restart();
		WeaponSelection shop = Menu(2).weaponSelection.GetComponent<WeaponSelection>();
		Assert.Equal(new[] { true, false, false }, shop.sniperGunEquipStatus);
	}

	[Fact]
	public void HeaderShowsAndSavesTheCoinTotal()
	{
		PlayerPrefs.SetInt(GameConstants.coins, 70);
		Menu(0);
		Assert.Equal("70", HeaderFooter.Instance.coinsText.text);
		// Setting TotalCoins refreshes the header text at once. After the restart, prefs hold the
		// new total of 100.
		HeaderFooter.Instance.TotalCoins += 30;
		Assert.Equal("100", HeaderFooter.Instance.coinsText.text);
		Engine.Quit();
		Restart();
		Assert.Equal(100, PlayerPrefs.GetInt(GameConstants.coins));
		CoinScript panel = Add<CoinScript>("CoinPanel");
		panel.CrossButtonClicked();
		Assert.False(panel.gameObject.activeSelf);
	}

	[Fact]
	public void StoreGrantsNothingUnpaidAndEachProductOnTheStoresAnswer()
	{
		bool announced = false;
		// The handler is removed from the static event before the assertions, so it does not stay
		// attached for later tests.
		PELDERIXAdSdkHelper.showDoubleHealthSuccessDialogue onDoubleHealth = () => announced = true;
		PELDERIXAdSdkHelper.OnDoubleHealthPurchased += onDoubleHealth;
		GameManager menu = Menu(0);
		PELDERIXAdSdkHelper store = Find<PELDERIXAdSdkHelper>();
		// Only asking the store to buy grants nothing: the purchase is logged but coins stay at 0
		// until PurchaseSuccessful reports the store's answer.
		store.InAppPurchase(GameConstants.coinPack3InApp);
		Assert.True(Logged("PurchaseItem " + GameConstants.coinPack3InApp));
		Assert.Equal(0, HeaderFooter.Instance.TotalCoins);
		foreach (string id in new[] { GameConstants.removeAdsInApp, GameConstants.unlockAllLevelsInApp, GameConstants.unlockAllGunsInApp,
			GameConstants.coinPack1InApp, GameConstants.coinPack2InApp, GameConstants.coinPack3InApp, GameConstants.doubleHealth })
			store.PurchaseSuccessful(id);
		PELDERIXAdSdkHelper.OnDoubleHealthPurchased -= onDoubleHealth;
		Assert.True(announced && SessionManager.isDoubleHealth);
		// The three coin packs together come to 6000 coins. The 14 unlocked levels equal
		// totalLevels - 1, as in the level test.
		Assert.Equal(6000, HeaderFooter.Instance.TotalCoins);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.removeAds));
		Assert.Equal(14, PlayerPrefs.GetInt(GameConstants.levelsUnlocked));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.gun2));
		Engine.Quit();
		Restart();
		Menu(0);
		store = Find<PELDERIXAdSdkHelper>();
		// After a restart the store hides the buttons for purchases already made, and double
		// health is still on.
		Assert.False(store.removeAdsButton.activeSelf || store.unlockAllLevelsButton.activeSelf || store.unlockAllGunsButton.activeSelf);
		Assert.True(SessionManager.isDoubleHealth);
	}

	[Fact]
	public void RewardedVideosGiveCoinsSkipTheLevelOncePerTenSecondsAndRespawn()
	{
		GameManager menu = Menu(3);
		PELDERIXAdSdkHelper store = Find<PELDERIXAdSdkHelper>();
		// Video 0 rewards 50 coins, video 1 completes the level, and video 2 revives after a
		// failure.
		store.WatchVideoButtonClicked(0);
		Assert.Equal(50, HeaderFooter.Instance.TotalCoins);
		store.WatchVideoButtonClicked(1);
		Assert.True(SessionManager.isLevelComplete);
		SessionManager.isLevelComplete = false;
		// A second level-skip video right away is ignored; after 10.1 seconds it works again.
		store.WatchVideoButtonClicked(1);
		Assert.False(SessionManager.isLevelComplete);
		Run(10.1f);
		store.WatchVideoButtonClicked(1);
		Assert.True(SessionManager.isLevelComplete);
		SessionManager.isLevelComplete = false;
		SessionManager.isLevelFailed = true;
		GamePlayManager play = menu.gamePlayManager.GetComponent<GamePlayManager>();
		// One frame lets gameplay react to isLevelFailed by hiding the controls before the revive
		// video.
		Frame();
		Assert.False(play.uiHandler.controls.activeSelf);
		store.WatchVideoButtonClicked(2);
		Frame();
		// The revive clears the failed flag, closes the failed dialog and the common
		// header/footer, and brings the controls back.
		Assert.False(SessionManager.isLevelFailed || play.levelFailedDialog.activeSelf || menu.commonHeaderFooter.activeSelf);
		Assert.True(play.uiHandler.controls.activeSelf);
	}

	[Fact]
	public void DailyAwardShowsOnFirstPlayAndAddsFiftyCoins()
	{
		PlayerPrefs.SetInt(GameConstants.coins, 120);
		GameManager menu = Menu(0);
		// The 0.9 and 0.2 second steps bracket the one-second delay before the award dialog opens.
		Run(0.9f);
		Assert.False(menu.dailyAwardDialogue.activeSelf);
		Run(0.2f);
		Assert.True(menu.dailyAwardDialogue.activeSelf);
		menu.dailyAwardDialogue.GetComponent<DailyAwardHandler>().ClaimAwardClicked();
		// Claiming adds 50 to the 120 saved coins, which gives 170 in both prefs and the header.
		Assert.Equal(170, PlayerPrefs.GetInt(GameConstants.coins));
		Assert.Equal("170", HeaderFooter.Instance.coinsText.text);
		Assert.False(menu.dailyAwardDialogue.activeSelf);
	}

	[Fact]
	public void DailyAwardReturnsOncePlayAndAbsenceAddUpPastTwentyThreeHours()
	{
		Menu(0);
		// Backdating the start time by 20 hours makes Quit store about 20 hours of play time.
		GameConstants.gameStartTime = DateTime.Now.AddHours(-20).ToBinary();
		Engine.Quit();
		Assert.InRange(TimeSpan.Parse(PlayerPrefs.GetString("differnce")).TotalHours, 19.9, 20.1);
		// Backdating the saved timestamp by four hours adds absence time, and 20 + 4 = 24 hours
		// brings the award back.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-4).ToBinary().ToString());
		PlayerPrefs.Save();
		Restart();
		GameManager menu = Menu(0);
		Run(1.1f);
		Assert.True(menu.dailyAwardDialogue.activeSelf);
		// Once shown, the award does not return when the menu is reopened in the same run, nor
		// after a restart with no extra time passing.
		menu = Menu(0);
		Run(1.1f);
		Assert.False(menu.dailyAwardDialogue.activeSelf);
		Engine.Quit();
		Restart();
		menu = Menu(0);
		Run(1.1f);
		Assert.False(menu.dailyAwardDialogue.activeSelf);
	}

	[Fact]
	public void SettingsSetAndSaveVolumesAndQualityThatSoundAndTheNextRunUse()
	{
		MySettings settings = Menu(0).transform.Find("Settings").GetComponent<MySettings>();
		settings.gameObject.SetActive(true);
		Frame();
		Assert.Equal(1f, settings.musicSlider.value);
		// Defaults on first open: full music volume and quality level 5.
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		settings.musicSlider.value = 0.3f;
		settings.MusicSliderValueChanged();
		settings.soundSlider.value = 0.6f;
		settings.SoundSliderValueChanged();
		// A value of 0.4 maps to level 2, the same level as 0.5 in the theory below.
		settings.qualitySlider.value = 0.4f;
		settings.QualitySliderValueChanged();
		Assert.Equal(0.3f, SoundManager.Instance.musicSource.volume);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		// Playing a sound effect uses the fx source at the sound slider's 0.6 volume.
		SoundManager.PlayFX(SoundManager.FX.Coin);
		Assert.Equal("Coin", SoundManager.Instance.fxSource.clip.name);
		Assert.Equal(0.6f, SoundManager.Instance.fxSource.volume);
		settings.RateUsClicked();
		Assert.True(Logged("OpenURL " + ConsoliAds.Instance.RateUsURL()));
		Engine.Quit();
		Restart();
		settings = Menu(0).transform.Find("Settings").GetComponent<MySettings>();
		// The saved music volume is applied when the menu loads, before the settings panel is
		// opened.
		Assert.Equal(0.3f, SoundManager.Instance.musicSource.volume);
		settings.gameObject.SetActive(true);
		Frame();
		Assert.Equal(0.6f, settings.soundSlider.value);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Theory]
	[InlineData(0.1f, 0)]
	[InlineData(0.3f, 1)]
	[InlineData(0.5f, 2)]
	[InlineData(0.6f, 3)]
	[InlineData(0.8f, 4)]
	[InlineData(0.9f, 5)]
	public void QualitySliderPicksOneOfSixLevels(float value, int level)
	{
		MySettings settings = Wire(Add<MySettings>("Settings"));
		settings.qualitySlider.value = value;
		settings.QualitySliderValueChanged();
		Assert.Equal(level, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void RateUsAndAboutOpenTheirPagesAndClose()
	{
		RateUs rate = Add<RateUs>("RateUs");
		rate.NotNowClicked();
		Assert.False(rate.gameObject.activeSelf);
		rate.gameObject.SetActive(true);
		// Never stores the rateUs flag and closes the panel without opening any page.
		rate.NeverClicked();
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.rateUs));
		Assert.False(Logged("OpenURL") || rate.gameObject.activeSelf);
		rate.gameObject.SetActive(true);
		rate.RateUsClicked();
		Assert.True(Logged("OpenURL " + ConsoliAds.Instance.RateUsURL()));
		Assert.False(rate.gameObject.activeSelf);
		AboutUs about = Add<AboutUs>("About");
		about.FB();
		about.YT();
		about.GPlus();
		about.TW();
		about.MoreAppsButtonClicked();
		about.PrivacyPolicyClicked();
		// Rate-us opens one page and the six About buttons account for the rest, which makes seven
		// in all.
		Assert.Equal(7, logs.Count(l => l.StartsWith("Application.OpenURL")));
		Assert.True(Logged("OpenURL https://www.facebook.com/samplepub") && Logged("OpenURL http://samplepub.example/privacy/"));
		about.CrossButtonClicked();
		Assert.False(about.gameObject.activeSelf);
	}
}
