/*
 * Reads and changes the player's coin and diamond balances, which live in PlayerPrefsManager's
 * player data. RewardPlayer adds a signed amount to the chosen balance, and
 * GetPlayerCurrencyAmount returns that balance, or 0 for any other type. Neither method saves.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class CurrencyManager
{
	public static void RewardPlayer (int amount, CurrencyType currencyType)
	{
		switch (currencyType) {
		
		case CurrencyType.Coins:
			PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins += amount;
			break;
		
		case CurrencyType.Diamonds:
			PlayerPrefsManager.Instance.PlayerData.CurrencyData.Diamonds += amount;
			break;
		
		}
	}
	
	public static int GetPlayerCurrencyAmount (CurrencyType currencyType)
	{
		int amount = 0;
		
		switch (currencyType) {
		
		case CurrencyType.Coins:
			amount = PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins;
			break;
			
		case CurrencyType.Diamonds:
			amount = PlayerPrefsManager.Instance.PlayerData.CurrencyData.Diamonds;
			break;
		
		
		}
		
		return amount;
	}
	
}
