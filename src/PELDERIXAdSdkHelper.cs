/*
 * Connects the store and rewarded-video buttons to the rewards they grant. While enabled,
 * RewardUser is subscribed to the ad SDK's rewarded-video-shown event, and OnEnable hides purchase
 * buttons for items that PlayerPrefs records as already owned. WatchVideoButtonClicked stores the
 * requested reward in index before showing a video, and RewardUser reads it when the event fires.
 * InAppPurchase hands this object to the purchase helper as its callback, which reports back
 * through PurchaseSuccessful and PurchaseCanceled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PELDERIXAdSdkHelper : MonoBehaviour,IGSSInAppPurchases {

    public LevelSelection levelSelectionHandler;
    public WeaponSelection weaponSelectionHandler;
    public GameObject removeAdsButton;
    public GameObject unlockAllLevelsButton;
    public GameObject unlockAllGunsButton;
    public GameObject doubleHealth;

    public delegate void showDoubleHealthSuccessDialogue();
    public static event showDoubleHealthSuccessDialogue OnDoubleHealthPurchased;

    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += RewardUser;
        if (PlayerPrefs.GetInt(GameConstants.removeAds, 0) == 1) 
        {
            removeAdsButton.SetActive(false);
        }

        // The button hides only when the stored value equals totalLevels - 1; with 10 levels, a
        // stored 9 hides it.
        if (PlayerPrefs.GetInt(GameConstants.levelsUnlocked, 0) == SessionManager.totalLevels-1) 
        {
            unlockAllLevelsButton.SetActive(false);
        }

        if (PlayerPrefs.GetInt(GameConstants.gun1, 0) == 1 && PlayerPrefs.GetInt(GameConstants.gun2, 0) == 1 && PlayerPrefs.GetInt(GameConstants.gun3, 0) == 1) 
        {
            unlockAllGunsButton.SetActive(false);
        }

        // Restores the session double-health flag from the value PurchaseSuccessful saves, so it
        // survives restarts.
        if (PlayerPrefs.GetInt("DoubleHealth", 0) == 1) 
        {
            SessionManager.isDoubleHealth = true;
        } 
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= RewardUser;
    }


    /// <summary>
    /// Holds the last requested reward until the next click; at -1 RewardUser matches no branch and
    /// grants nothing.
    /// </summary>
    int index = -1;
    public void WatchVideoButtonClicked(int i)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        // Must be set before the video is shown, because the reward is chosen only when the shown
        // event arrives.
        index = i;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }


    void RewardUser()
    {
        // 0 adds 50 coins, 1 skips the level and 2 respawns the player; any other value grants
        // nothing.
        if (index == 0)
        {
            HeaderFooter.Instance.TotalCoins += 50;
            ConsoliAds.Instance.LogScreen("Watch Video To Get Coins Clicked");
        }
        else if (index == 1 && !once)
        {
            once = true;
            FindObjectOfType<UIHandler>().WatchVideoToSkipLevel();
            this.StartCoroutine(EnableOnce());
            ConsoliAds.Instance.LogScreen("Watch Video On Skip Clicked On Level number " + SessionManager.currentLevel);
        }
        else if (index == 2)
        {
            FindObjectOfType<UIHandler>().RespawnNow();
        }
    }

    IEnumerator EnableOnce()
    {
        // WaitForSeconds counts scaled time, so a paused timescale delays the reset.
        yield return new WaitForSeconds(10f);
        once = false;
    }




    /// <summary>
    /// Shared between RewardUser and EnableOnce to throttle level skips.
    /// </summary>
    bool once;

    public void InAppPurchase(string id)
    {
        SoundManager.PlayFX(SoundManager.FX.ButtonClick);
        Debug.Log("Going to Purchase " + id);
        // Passing this as the callback is how PurchaseSuccessful or PurchaseCanceled gets invoked.
        PELDERIXInAppPurchases.PurchaseItem(id,this);
    }

    public void PurchaseSuccessful(string id)
    {
        // Ids are checked in order and an unmatched id changes nothing; coin packs add 1000, 2000
        // or 3000.
        if (id.Equals(GameConstants.removeAdsInApp))
        {
            ConsoliPELDERIXUtills.removeAds();
            removeAdsButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");

            Debug.Log("Remove Ads Purchased");
        }

        else if (id.Equals(GameConstants.unlockAllLevelsInApp))
        {
            levelSelectionHandler.OnUnlockAllLevelsPurchased();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");

            Debug.Log("Unlock All Levels Purchased");
        }

        else if (id.Equals(GameConstants.unlockAllGunsInApp))
        {
            weaponSelectionHandler.OnUnlockAllGunsPurchased();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Guns Purchased");

            Debug.Log("Unlock All Guns Purchased");
        }

        else if (id.Equals(GameConstants.coinPack1InApp))
        {
            HeaderFooter.Instance.TotalCoins += 1000;
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack1 Purchased");

            Debug.Log("Coin Pack 1 Purchased");
        }

        else if (id.Equals(GameConstants.coinPack2InApp))
        {
            HeaderFooter.Instance.TotalCoins += 2000;
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack2 Purchased");

            Debug.Log("Coin Pack 2 Purchased");
        }

        else if (id.Equals(GameConstants.coinPack3InApp))
        {
            HeaderFooter.Instance.TotalCoins += 3000;
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Coin Pack3 Purchased");

            Debug.Log("Coin Pack 3 Purchased");
        }
        else if (id.Equals(GameConstants.doubleHealth))
        {
            SessionManager.isDoubleHealth = true;
            // Saved under the same key that OnEnable reads.
            PlayerPrefs.SetInt("DoubleHealth", 1);
            doubleHealth.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Double health ");
            // The event is null when nothing has subscribed, so it is raised only if handlers
            // exist.
            if(OnDoubleHealthPurchased!= null)
            {
                OnDoubleHealthPurchased();
            }
            Debug.Log("double health purchased ");
            
        }
    }

    /// <summary>
    /// A canceled purchase leaves every button and value unchanged.
    /// </summary>
    public void PurchaseCanceled(string id)
    {

    }


}
