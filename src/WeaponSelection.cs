/*
 * Drives the sniper gun shop. SelectedGun is a 1-based index into parallel arrays: models, data
 * panels, cost labels, costs, owned flags and equipped flags. Ownership is read from PlayerPrefs
 * on enable and written on purchase, coins come from HeaderFooter, and the equipped gun lives in
 * SessionManager.gunNo and PlayerPrefs. Next and previous hide all guns, show the selected one and
 * refresh the buy, equip and lock controls. Leaving the screen resets the selection to the first
 * gun and raises loading and navigation events.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelection : MonoBehaviour 
{	
	public GameObject[] sniperGuns;
	public GameObject[] sniperGunsData;
	
	
	public Text[] sniperGunsCostTexts;
	public int[] sniperGunsCost;
	public bool[] sniperGunsStatus;
	/// <summary>
	/// 1-based: every array lookup subtracts one, so the value must stay between 1 and the array
	/// lengths.
	/// </summary>
	public int SelectedGun = 1;
	/// <summary>
	/// EquipGun clears every entry and then sets at most one, the gun in SessionManager.gunNo.
	/// </summary>
	public bool[] sniperGunEquipStatus;
	
	
	public GameObject buyDialog;
	public GameObject notEnoughCoinsDialog;
	public GameObject gunPurchasedDialog;
	
	public GameObject nextButton;
	public GameObject previousButton;
	public GameObject buyButton;
	public GameObject equipButton;
	public GameObject equippedButton;
	public GameObject unlockAllButton;
	
	public GameObject backButton;
	
	public GameObject lockBG;
	
	public delegate void ShowLoading();
	public static event ShowLoading OnShowLoading;
	
	public delegate void ShowLevelSelection();
	public static event ShowLevelSelection OnShowLevelSelection;
	
	public delegate void ShowMainMenu();
	public static event ShowMainMenu OnShowMainMenu;
	
	/// <summary>
	/// Order matters. Owned flags must load from PlayerPrefs, and EquipGun must set the equipped
	/// flags, before CheckBuyStatus reads them. EquipGun also forces the equipped button on, and
	/// CheckBuyStatus then sets the buttons for the gun on display.
	/// </summary>
	void OnEnable()
	{
		sniperGunsCostTexts[SelectedGun - 1].text = sniperGunsCost[SelectedGun - 1].ToString();
		CheckPlayerPrefs();
		UnlockAllCheck();
		// Handles selections 1 to 3; any other value leaves both navigation buttons as they were.
		if(SelectedGun == 1)
		{
			nextButton.SetActive(true);
			previousButton.SetActive(false);
		}
		else if(SelectedGun == 2)
		{
			nextButton.SetActive(true);
			previousButton.SetActive(true);
		}
		else if(SelectedGun == 3)
		{
			nextButton.SetActive(false);
			previousButton.SetActive(true);
		}
				
		SelectGun();
		EquipGun();
		CheckBuyStatus(sniperGunsStatus[SelectedGun - 1]);
	}
	
	void SelectGun()
	{
		sniperGuns[SelectedGun - 1].SetActive(true);
		sniperGunsData[SelectedGun - 1].SetActive(true);		
	}
	
	public void UnlockAllCheck()
	{
		// Hides the unlock-all offer once all three guns are owned; nothing in this class shows it
		// again.
		if(PlayerPrefs.GetInt(GameConstants.gun1, 0) == 1 && PlayerPrefs.GetInt(GameConstants.gun2, 0) == 1 && PlayerPrefs.GetInt(GameConstants.gun3, 0) == 1)
		{
			unlockAllButton.SetActive(false);
		}
	}
	
	void CheckPlayerPrefs()
	{
		for(int i = 0;i < sniperGuns.Length; i++)
		{
			// Keys are GameConstants.gun plus the 1-based gun number. Flags are only ever set to
			// true here, so a flag that is already true stays true.
			if(PlayerPrefs.GetInt(GameConstants.gun + (i + 1).ToString(), 0) == 1)
			{
				sniperGunsStatus[i] = true;
			}
		}
	}
	
	/// <summary>
	/// status is the owned flag of the selected gun and picks between the owned and the locked
	/// layout.
	/// </summary>
	void CheckBuyStatus(bool status)
	{
		if(status)
		{
			buyButton.SetActive(false);
			lockBG.GetComponent<Image>().enabled = false;
			
			if(sniperGunEquipStatus[SelectedGun - 1])
			{
				equipButton.SetActive(false);
				equippedButton.SetActive(true);
			}
			else
			{
				equipButton.SetActive(true);
				equippedButton.SetActive(false);
			}
			
			// Relies on the price box being the fifth child of every data panel.
			sniperGunsData[SelectedGun - 1].transform.GetChild(4).gameObject.SetActive(false); // To show or hide Price box //
		}
		else
		{
			buyButton.SetActive(true);
			lockBG.GetComponent<Image>().enabled = true;
			equipButton.SetActive(false);
			equippedButton.SetActive(false);
			sniperGunsData[SelectedGun - 1].transform.GetChild(4).gameObject.SetActive(true); // To show or hide Price box //
			
			sniperGunsCostTexts[SelectedGun - 1].text = sniperGunsCost[SelectedGun - 1].ToString();
		}
	}
	
	void HideAllGuns()
	{
		for(int i = 0; i < sniperGuns.Length; i++)
		{
			sniperGuns[i].SetActive(false);
		}
		
		for(int i = 0; i < sniperGunsData.Length; i++)
		{
			sniperGunsData[i].SetActive(false);
		}
	}
	
	void CommonWhenHideWeaponSelection()
	{
		SelectedGun = 1;
		// SelectGun runs before HideAllGuns, so every gun ends hidden; OnEnable shows gun 1 again
		// next time.
		SelectGun();
		previousButton.SetActive(false);
		HideAllGuns();
		if(OnShowLoading != null)
			OnShowLoading();
	}
	
	public void BackClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		// Set before the events fire, so listeners can read it.
		SessionManager.screenToLoad = 1;
		
		CommonWhenHideWeaponSelection();
		if(OnShowLevelSelection != null)
			OnShowLevelSelection();
		
		gameObject.SetActive(false);
	}
	
	public void BuyClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		
		buyDialog.SetActive(true);
	}
	
	public void BuyNoClicked()
	{	
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		buyDialog.SetActive(false);
	}
	
	public void BuyYesClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		YesButtonData();
	
	}
	
	void YesButtonData()
	{
		
		// Example: with 500 coins and a price of 300, the gun is unlocked and saved and the total
		// drops to 200. With 200 coins, only the not-enough dialog opens.
		int price = sniperGunsCost[SelectedGun - 1];
		
		buyDialog.SetActive(false);
		
		if(HeaderFooter.Instance.TotalCoins >= price)
		{
			 
			sniperGunsStatus[SelectedGun - 1] = true;
			// String plus int concatenation, so gun 2 is saved under GameConstants.gun followed by
			// 2, the key CheckPlayerPrefs reads.
			PlayerPrefs.SetInt(GameConstants.gun + SelectedGun, 1);
			CheckBuyStatus(sniperGunsStatus[SelectedGun - 1]);
			HeaderFooter.Instance.TotalCoins -= price;
			 
			UnlockAllCheck();
			
			gunPurchasedDialog.SetActive(true);
		}
		else
		{
			notEnoughCoinsDialog.SetActive(true);
			
		}
	}
	
	public void OkPurchasedGunClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		gunPurchasedDialog.SetActive(false);
	}
	
	public void OkNotEnoughCoinsClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		notEnoughCoinsDialog.SetActive(false);
	}
	
	void UnEquipAllGuns()
	{
		for(int i = 0; i < sniperGunEquipStatus.Length; i++)
		{
			sniperGunEquipStatus[i] = false;
		}
	}
	
	/// <summary>
	/// If gunNo is 0, no gun is marked. The equipped button is shown whatever gun is on display.
	/// </summary>
	void EquipGun()
	{
		UnEquipAllGuns();
		
		if(SessionManager.gunNo > 0)
		{
			sniperGunEquipStatus[SessionManager.gunNo - 1] = true;
		}
		equipButton.SetActive(false);
		equippedButton.SetActive(true);
	}
	
	public void EquipClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.equipped);
		SessionManager.gunNo = SelectedGun;
		// Saved under the bare GameConstants.gun key, apart from the per-gun ownership keys that
		// add a number.
		PlayerPrefs.SetInt(GameConstants.gun, SelectedGun);
		EquipGun();
	}
	
	public void NextClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		// No bounds check here; hiding the next button at the last gun keeps SelectedGun in range.
		SelectedGun += 1;
		
		CommonFunctionalityOfNextAndPrevious();
		
		if(SelectedGun == 2)
		{
			previousButton.SetActive(true);
		}
		
		// Example: with three guns, moving from 2 to 3 hides the next button.
		if(SelectedGun == sniperGuns.Length)
		{
			nextButton.SetActive(false);
		}
		
	}
	
	void CommonFunctionalityOfNextAndPrevious()
	{
		HideAllGuns();
		SelectGun();
		CheckBuyStatus(sniperGunsStatus[SelectedGun - 1]);
	}
	
	public void PreviousClicked()
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		SelectedGun -= 1;
		
		CommonFunctionalityOfNextAndPrevious();
		
		if(SelectedGun == 1)
		{
			previousButton.SetActive(false);
		}
		
		// Example: with three guns, moving from 3 to 2 shows the next button again.
		if(SelectedGun == sniperGuns.Length - 1)
		{
			nextButton.SetActive(true);
		}
		
	}
	
	public void OnUnlockAllGunsPurchased()
	{
		// Writes the gun1 to gun3 keys; CheckPlayerPrefs afterwards reloads the owned flags from
		// the gun-plus-number keys.
		PlayerPrefs.SetInt(GameConstants.gun1, 1);
		PlayerPrefs.SetInt(GameConstants.gun2, 1);
		PlayerPrefs.SetInt(GameConstants.gun3, 1);
		buyButton.SetActive(false);
		lockBG.GetComponent<Image>().enabled = false;	
		equipButton.SetActive(true);
		sniperGunsData[SelectedGun - 1].transform.GetChild(4).gameObject.SetActive(false); // To show or hide Price box //
		
		CheckPlayerPrefs();
		
		unlockAllButton.SetActive(false);
	}
	
	public void StartPlayingGame()
	{
		
			SessionManager.screenToLoad = 3;
			SoundManager.PlayFX(SoundManager.FX.ButtonClick);
		
			if(OnShowLoading != null)
				OnShowLoading();
			
			// The loading event is raised first, then the scene at build index 2 loads.
			UnityEngine.SceneManagement.SceneManager.LoadScene(2);
		
	}
}
