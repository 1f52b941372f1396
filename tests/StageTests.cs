/*
 * Enters a stage through GameTests.EnterStage and checks how StageDataHolder pays mission rewards,
 * saves stage progress and keeps star counts, reading results from PlayerPrefs and the profile.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class StageTests
{
	[Fact]
	public void KeyHPaysEachMissionInItsCurrencyMarksTheStageSavedAndPaysAgain()
	{
		GameTests.EnterStage();
		StageDataHolder holder = StageDataHolder.Instance;
		// Replaces the stage's missions with M2 and M4 from the CSV table while keeping its stage
		// data and zombies.
		List<MissionsData> missions = CSVParser.ParseCSVFile<MissionDatasManager>("Data/CSV/MissionsData", "MissionDatas").GetAllMissionsByStage(new List<string> { "M2", "M4" });
		holder.SetDatas(holder.StageData, missions, holder.Zombies);

		// Pressing H pays 75 coins and 5 diamonds on top of the default 150, saves Stage1 as
		// completed and updates the coin text to 225; a second press pays the same again, giving
		// 300 and 10.
		Program.Run("key", new[] { "H" });
		PlayerData saved = JsonMapper.ToObject<PlayerData>(PlayerPrefs.GetString("ZombieCityData"));
		Assert.Equal(new[] { 150 + 75, 5 }, new[] { saved.CurrencyData.Coins, saved.CurrencyData.Diamonds });
		Assert.True(saved.StageProgress.Progress["Stage1"].IsCompleted);
		Assert.Equal("225", Host.Find("OnScreenCanvas(Clone)/NavigationBar/CoinText").GetComponent<UnityEngine.UI.Text>().text);

		Program.Run("key", new[] { "H" });
		CurrencyData again = PlayerPrefsManager.Instance.PlayerData.CurrencyData;
		Assert.Equal(new[] { 300, 10 }, new[] { again.Coins, again.Diamonds });
	}

	[Fact]
	public void SetStarCountKeepsTheHigherCount()
	{
		GameTests.EnterStage();
		// Setting 3 and then 1 leaves 3 stored for Stage1.
		StageDataHolder.Instance.SetStarCount(3);
		StageDataHolder.Instance.SetStarCount(1);
		Assert.Equal(3, PlayerPrefsManager.Instance.PlayerData.StageProgress.Progress["Stage1"].StarCount);
	}
}
