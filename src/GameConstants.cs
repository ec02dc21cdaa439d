/*
 * Holds shared static values: PlayerPrefs key names read and written elsewhere (coins, current
 * level, first-play flag), in-app product identifiers, the daily reward timing state and four
 * briefing texts. All members are static, so none of them depends on the component being placed on
 * a GameObject.
 */
using UnityEngine;
using System;

public class GameConstants : MonoBehaviour {

	/// <summary>
	/// Changing any key string changes where values are saved, so data stored under the old name is
	/// no longer read.
	/// </summary>
	public static string tutorial				= "Tutorial";
	public static string levelsUnlocked 		= "LevelsUnlocked";
	public static string currentLevel 			= "CurrentLevel";
	public static string coins 					= "Coins";
	public static string musicValue 			= "MusicValue";
	public static string fxValue 				= "FXValue";
	public static string qualityValue 			= "QualityValue";
	public static string rateUs 				= "RateUs"; 
	public static string rateIt 				= "RateIt";
	public static string gun 					= "Gun";
	public static string gun1 					= "Gun1";
	public static string gun2 					= "Gun2";
	public static string gun3 					= "Gun3";
	public static string removeAdsInApp 		= "com.ixvorio.monster.assassin.sniper.shooter.remove_ads";
	public static string unlockAllLevelsInApp 	= "com.ixvorio.monster.assassin.sniper.shooter.unlock_all_levels";
	public static string unlockAllGunsInApp 	= "com.ixvorio.monster.assassin.sniper.shooter.unlock_all_guns";
	public static string coinPack1InApp 		= "com.ixvorio.monster.assassin.sniper.shooter.cash_pack1";
	public static string coinPack2InApp			= "com.ixvorio.monster.assassin.sniper.shooter.cash_pack2";
	public static string coinPack3InApp 		= "com.ixvorio.monster.assassin.sniper.shooter.cash_pack3";
	public static string removeAds 				= "RemoveAds";
	public static string noReload				= "NoReload";
	/// <summary>
	/// Unlike the short keys around it, this value has the same identifier form as the in-app
	/// entries above.
	/// </summary>
	public static string doubleHealth			= "com.ixvorio.monster.assassin.sniper.shooter.doublehealth";
	public static string unlimitedHealth		= "UnlimitedHealth";
	public static string playingForTheFirstTime = "playF0rFirstTime";
	public static string healthPacks			= "HealthPacks";

	/// <summary>
	/// Set by DailyRewardManager: gameStartTime holds the first Awake's DateTime.ToBinary value,
	/// difference the accumulated time checked against 23 hours, and adjustTimer stops
	/// gameStartTime being set again in the same run.
	/// </summary>
	public static long gameStartTime;
	public static TimeSpan difference;
	public static bool adjustTimer;

	/// <summary>
	/// The size is declared as 4, so the initializer must list exactly four texts or it fails to
	/// compile.
	/// </summary>
	public static string[] GuideTextStrings = new string[4] {			// Used to guide regarded level

		"Agent! you are appointed to stop converting humans into monster who is ready to escape into the city for massive destruction.* Stop them before evil spreads!",

		"  The gangsters have trained deadly monster to create massive destruction in the city once again. They are about to leave their secret hideout to accomplish their evil mission.* You as a real monster sniper shooter need to kill the deadly monster and the gangsters.",

		"Terrorists and monsters need to be stopped from escaping the building.* Be aware of the counter attacks else your health will be dropped.* Kill them all in thrilling sniping missions and stop them to take over the city.",

		"It’s getting hard as the enemy target shooters are increasing in number but using your stealth shooting skills you can kill them all.* Just keep focus and take a quick aim to target the lethal criminals and monster."

	};
}
