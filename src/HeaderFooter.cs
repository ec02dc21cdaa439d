using UnityEngine;
using UnityEngine.UI;

public class HeaderFooter : MonoBehaviour 
{
	public static HeaderFooter Instance;
	public Text coinsText;

	void Awake()
	{
		Instance = this;
		coinsText.text = TotalCoins.ToString();
	}

	/// <summary>
	/// The saved coin total; every change is saved and shown in the header.
	/// </summary>
	public int TotalCoins
	{
		get { return PlayerPrefs.GetInt(GameConstants.coins, 0); }
		set
		{
			PlayerPrefs.SetInt(GameConstants.coins, value);
			coinsText.text = value.ToString();
		}
	}
}
