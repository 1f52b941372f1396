/*
 * Tracks a counter per achievement against reward thresholds, and pays each threshold's reward
 * into the player's currency once it is met.
 */
using System;
using System.Collections.Generic;

public class Achievements
{
	public Achievements()
	{
	}

	public Dictionary<string, AchievementData> AchievementsDictionary { get; set; }
}


public class AchievementData
{
public AchievementData()
{
}
public string AchievementTitle { get; set; }
public string AchievementDescription { get; set; }
public List<AchievementProgress> Progress { get; set; }
public CurrencyType AchievementCurrencyType { get; set; }
public int CurrentCount { get; set; }

/// <summary>
/// True when every progress step is achieved, including when the list is empty.
/// </summary>
public bool IsCompleted()
{
foreach (var progress in Progress)
{
if (!progress.IsAchieved)
{
return false;
}
}
return true;
}

/// <summary>
/// Each call adds one and achieves every unmet step whose RequiredCount is now reached; with
/// thresholds 5 and 10, the fifth call pays the first reward.
/// </summary>
public void IncrementCount()
{
CurrentCount++;
foreach (var progress in Progress)
{
if (!progress.IsAchieved && CurrentCount >= progress.RequiredCount)
{
progress.IsAchieved = true;
AddReward(progress.Reward);
}
}
}

/// <summary>
/// Pays into coins or diamonds according to AchievementCurrencyType; any other type pays nothing.
/// </summary>
private void AddReward(int amount)
{
switch (AchievementCurrencyType)
{
case CurrencyType.Coins:
PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins+= amount;
break;
case CurrencyType.Diamonds:
PlayerPrefsManager.Instance.PlayerData.CurrencyData.Diamonds+= amount;
break;
}
}
}

public class AchievementProgress
{
public AchievementProgress()
{
}
public bool IsAchieved { get; set; }
public int RequiredCount { get; set; }
public int Reward { get; set; }
}
