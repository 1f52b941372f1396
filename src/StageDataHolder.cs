/*
 * Scene-persistent singleton that carries the chosen stage's data, missions and zombies, and on
 * completion pays mission rewards and marks the stage done in saved player data. A second instance
 * destroys its own GameObject in Awake. SetDatas must run before the other members, since they
 * read the stored stage and missions.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class StageDataHolder : MonoBehaviour {
	public static StageDataHolder Instance { get; private set; }
	private List<MissionsData> missions;
	private StageData stageData;
	private List<ZombieData> zombies;
	public int totalReward;

	void Awake () {
		if (Instance) {
			DestroyImmediate (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
			Instance = this;
		}
	}
	

	public void SetDatas (StageData stageData, List<MissionsData> missions, List<ZombieData> zombies) {
		this.stageData = stageData;
		this.missions = missions;
		this.zombies = zombies;
		totalReward = 0;
	}

	public StageData StageData {
		get {
			return stageData;
		}
	}

	public List<MissionsData> Missions {
		get {
			return missions;
		}
	}
	public List<ZombieData> Zombies {
		get {
			return zombies;
		}
	}

	public void StageCompleted () {
		foreach (MissionsData missionData in Missions) {
			// Reward is a float truncated to int; e.g. 12.9 pays 12.
			GiveMissionRewards (missionData.RewardType, (int)missionData.Reward);
		}
		SaveCompleted ();
	}

	public int GetPotentialReward () {
		int potentialReward = 0;
		foreach (MissionsData missionData in Missions) {
			potentialReward += (int)missionData.Reward;
		}
		return potentialReward;
	}

	void SaveCompleted () {
		StageProgress stageProgress = PlayerPrefsManager.Instance.PlayerData.StageProgress;
		if (stageProgress != null) {
			// The dictionary indexer throws if the stage name has no progress entry;
			// StageSelectManager.RecordStages adds one for each listed stage.
			stageProgress.Progress [stageData.Name].IsCompleted = true;
		}
		PlayerPrefsManager.Instance.SavePlayerData ();
	}

	public void SetStarCount (int starCount) {

		StageProgress stageProgress = PlayerPrefsManager.Instance.PlayerData.StageProgress;
		if (stageProgress != null) {
			StageProgressData spData = stageProgress.Progress [stageData.Name];
			// Keeps the best star count; a lower or equal score changes nothing, and nothing is
			// saved here.
			if (starCount > spData.StarCount) {
				spData.StarCount = starCount;
			}
		}
	}

	void GiveMissionRewards (CurrencyType cType, int amount) {
		CurrencyData currencyData = PlayerPrefsManager.Instance.PlayerData.CurrencyData;
		switch (cType) {
		case CurrencyType.Coins:
				currencyData.Coins += amount;
			break;
		case CurrencyType.Diamonds:
				currencyData.Diamonds += amount;
			break;
		default:
			// Other currency types pay nothing, but the coin display is still refreshed.
			break;
		}
		OnScreenManager.instance.SetCoin(currencyData.Coins);
	}



}
