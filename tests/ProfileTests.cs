/*
 * Checks how PlayerPrefsManager loads, saves and merges the player profile, and how currency,
 * achievements and ranks read from it. Tests either boot Loader directly or clear prefs with
 * GameRun.Reset, seed PlayerPrefs strings, then load Loader so the manager reads them. The default
 * profile holds 150 coins, which later tests assume as the starting balance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
	/// <summary>
	/// A stored profile with 7 coins, 2 diamonds and the Truck car, used to check that it replaces
	/// the default one.
	/// </summary>
	const string Saved = "{\"CurrencyData\":{\"Coins\":7,\"Diamonds\":2},\"CarData\":{\"CarName\":\"Truck\"},\"UnlockablesData\":{},\"StageProgress\":{\"Progress\":{}}}";

	[Fact]
	public void LoadsTheDefaultProfileThenTheSavedOne()
	{
		GameRun.Start("Loader");
		Assert.Equal(150, PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins);
		Assert.Equal(3, PlayerPrefsManager.Instance.VehiclesData.CarDatas.Count);
		// Quitting writes the prefs to GameRun.PrefsFile as a JSON object of key and string value,
		// so the profile is read back from its ZombieCityData entry.
		Engine.Quit();
		string saved = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(GameRun.PrefsFile))["ZombieCityData"];
		Assert.Contains("\"Coins\":150", saved);

		GameRun.Reset();
		PlayerPrefs.SetString("ZombieCityData", Saved);
		Engine.LoadScene("Loader");
		Assert.Equal("Truck", PlayerPrefsManager.Instance.PlayerData.CarData.CarName);
		Assert.Equal(7, PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins);
	}

	[Fact]
	public void SavedUpgradesAreAddedToTheTablesWithinTheirClamps()
	{
		GameRun.Reset();
		// Saved entries add to the named items' stats and the results are clamped: Buggy ends at
		// 10 speed, 1000 health and 0.7 defense, Gatling's damage at 10 and Shotgun's delay at 0,
		// while Pickup, with no entry, keeps 6 speed.
		PlayerPrefs.SetString("Vehicles_Upgrade", "{\"UpgradeData\":[{\"CarName\":\"Buggy\",\"Speed\":4,\"Health\":700,\"Defense\":0.5}]}");
		PlayerPrefs.SetString("Weapons_Upgrade", "{\"UpgradeData\":[{\"WeaponName\":\"Gatling\",\"Damage\":20,\"Range\":2,\"Delay\":0.05}]}");
		PlayerPrefs.SetString("SideWeapons_Upgrade", "{\"UpgradeData\":[{\"WeaponName\":\"Shotgun\",\"Damage\":1,\"Range\":1,\"Delay\":1}]}");
		Engine.LoadScene("Loader");
		PlayerPrefsManager prefs = PlayerPrefsManager.Instance;

		CarStats buggy = prefs.VehiclesData.GetVehicle("Buggy");
		Assert.Equal(10f, buggy.Speed);
		Assert.Equal(1000, buggy.Health);
		Assert.Equal(0.7f, buggy.Defense, 3);
		WeaponStats gatling = prefs.WeaponData.GetWeapon("Gatling");
		Assert.Equal(10f, gatling.Damage);
		Assert.Equal(8f, gatling.Range);
		Assert.Equal(0.05f, gatling.Delay, 3);
		Assert.Equal(0f, prefs.SideWeaponsData.GetSideWeapon("Shotgun").Delay);
		Assert.Equal(6f, prefs.VehiclesData.GetVehicle("Pickup").Speed);
	}

	[Fact]
	public void AnAchievementPaysEachTierOnceAndSeveralOnOneIncrement()
	{
		GameRun.Start("Loader");
		// Tier thresholds count from one running total: at two increments both tiers needing 2
		// pay, 10 plus 5 giving 15 diamonds; at three the last tier adds 100 for 115, and a fourth
		// pays nothing more. Coins stay at 150 because rewards are in diamonds.
		AchievementData kills = new AchievementData
		{
			AchievementCurrencyType = CurrencyType.Diamonds,
			Progress = new List<AchievementProgress>
			{
				new AchievementProgress { RequiredCount = 2, Reward = 10 },
				new AchievementProgress { RequiredCount = 2, Reward = 5 },
				new AchievementProgress { RequiredCount = 3, Reward = 100 },
			},
		};
		CurrencyData money = PlayerPrefsManager.Instance.PlayerData.CurrencyData;

		kills.IncrementCount();
		Assert.Equal(0, money.Diamonds);
		kills.IncrementCount();
		Assert.Equal(15, money.Diamonds);
		Assert.False(kills.IsCompleted());
		kills.IncrementCount();
		kills.IncrementCount();
		Assert.Equal(115, money.Diamonds);
		Assert.True(kills.IsCompleted());
		Assert.Equal(150, money.Coins);
	}

	/// <summary>
	/// Thresholds are 100 and 250: 99 is rank 1 aiming at 100, 100 and 101 are rank 2 aiming at
	/// 250, and 250 is the top rank with target 0 and no next rank; the previous target is 0 at
	/// exactly 100 and 100 from 101 up.
	/// </summary>
	[Theory]
	[InlineData(99, "Lvl. 1 ROOKIE", 100, 0, "SURVIVOR")]
	[InlineData(100, "Lvl. 2 SURVIVOR", 250, 0, "SLAYER")]
	[InlineData(101, "Lvl. 2 SURVIVOR", 250, 100, "SLAYER")]
	[InlineData(250, "Lvl. 3 SLAYER", 0, 100, "")]
	public void RanksAndTargetPointsFollowTheThresholds(int score, string rank, int target, int previous, string next)
	{
		GameRun.Start("Loader");
		Rankings ranks = PlayerPrefsManager.Instance.Rankings;

		Assert.Equal(rank, ranks.GetPlayerRank(score));
		Assert.Equal(target, ranks.GetTargetPoint(score));
		Assert.Equal(previous, ranks.GetPreviousTargetPoint(score));
		Assert.Equal(next, ranks.GetNextRank(score));
		Assert.Equal(250, ranks.GetMaxScore());
		// LevelText must show Lvl: followed by the rank number taken from the expected rank
		// string.
		Assert.Equal("Lvl:" + rank.Split(' ')[1], GameObject.Find("LevelText").GetComponent<Text>().text);
	}

	[Fact]
	public void CurrencyManagerAddsAndReadsEachCurrency()
	{
		GameRun.Start("Loader");
		CurrencyManager.RewardPlayer(5, CurrencyType.Coins);
		// A negative reward is applied as given, so diamonds go below zero.
		CurrencyManager.RewardPlayer(-2, CurrencyType.Diamonds);

		Assert.Equal(155, CurrencyManager.GetPlayerCurrencyAmount(CurrencyType.Coins));
		Assert.Equal(-2, CurrencyManager.GetPlayerCurrencyAmount(CurrencyType.Diamonds));
	}
}
