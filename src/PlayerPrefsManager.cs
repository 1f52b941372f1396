/*
 * Loads the player's saved state and the game's data tables at startup, and writes the state back
 * on save. Player data comes from a JSON string in PlayerPrefs, or from a bundled TextAsset when
 * nothing is saved. Vehicles, weapons, side weapons, rewards and rankings are parsed from CSV
 * resources, and the first three then have saved upgrade JSON added with clamping. Other code
 * reads everything through Instance, and saving happens on request or when the object is
 * destroyed.
 */
using System;
using LitJson;
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
	private const string RESOURCES_PATH = "Data/CSV/";
	private const string PLAYER_DATA_JSON = "";
	private const string VEHICLE_DATA_PATH = "Data/CSV/VehiclesData";
	private const string WEAPON_DATA_PATH = "Data/CSV/WeaponsData";
	private const string SIDEWEAPON_DATA_PATH = "Data/CSV/SideWeapons";
	private const string TUTORIAL_DATA_PATH = "Data/CSV/TutorialData";
	private const string RANKS_DATA_PATH = "Data/CSV/Rankings";

	public TextAsset textAsset , testTextAsset;
	private bool useTestData;

	private static PlayerPrefsManager _instance;
	/// <summary>
	/// Searches the scene on first use; returns null if no instance exists, and none is created
	/// here.
	/// </summary>
	public static PlayerPrefsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayerPrefsManager)) as PlayerPrefsManager;
			}
			return _instance;
		}
	}

	public PlayerData PlayerData { get; private set; }
	public Vehicles VehiclesData { get; private set; }
	public WeaponData WeaponData { get; private set; }
	public SideWeaponsData SideWeaponsData { get; private set; }

	public TutorialData TutorialData{get;private set;}

	public Rewards Rewards { get; private set; }

	public Rankings Rankings { get; private set; }				

	private void Awake()
	{
		Initialize();
	}

	private void Initialize()
	{
		InitializePlayerData();
		InitializeVehicles();
		InitializeWeapons();
		InitializeSideWeapons();
		InitializeRewards();
		InitializeRankings();
	}

	/// <summary>
	/// Reparses the tables from CSV before reapplying upgrades, so upgrades add to base values
	/// rather than stacking on earlier totals.
	/// </summary>
	public void ReInit()
	{
		InitializeVehicles();
		InitializeWeapons();
		InitializeSideWeapons();
	}

	private void InitializePlayerData()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, which triggers the
		// fallback.
		string playerData = PlayerPrefs.GetString("ZombieCityData");
		if (string.IsNullOrEmpty(playerData))
		{
			playerData = (useTestData) ? testTextAsset.text : textAsset.text;
		}
		PlayerData = JsonMapper.ToObject<PlayerData>(playerData);
	}

	private void InitializeVehicles()
	{
		VehiclesData = CSVParser.ParseCSVFile<Vehicles>(VEHICLE_DATA_PATH,"CarDatas");
		UpdateVehicleStats();
	}

	/// <summary>
	/// Each saved upgrade is added to the named car's stats and clamped: speed 8 plus 3 gives 11,
	/// stored as 10. Health stays within 0 to 1000 and defense within 0 to 1.
	/// </summary>
	private void UpdateVehicleStats()
	{
		string vehiclesUpgrade = PlayerPrefs.GetString("Vehicles_Upgrade");
		if (!string.IsNullOrEmpty(vehiclesUpgrade))
		{
			VehiclesUpgrade vehUpgrade = JsonMapper.ToObject<VehiclesUpgrade>(vehiclesUpgrade);

			foreach (var upgrade in vehUpgrade.UpgradeData)
			{
				CarStats carStats = VehiclesData.GetVehicle(upgrade.CarName);
				carStats.Speed += upgrade.Speed;
				carStats.Speed = Mathf.Clamp(carStats.Speed, 0, 10);
				carStats.Health += upgrade.Health;
				carStats.Health = Mathf.Clamp(carStats.Health, 0, 1000);
				carStats.Defense += upgrade.Defense;
				carStats.Defense = Mathf.Clamp(carStats.Defense, 0, 1);
			}
		}
	}

	private void InitializeWeapons()
	{
		WeaponData = CSVParser.ParseCSVFile<WeaponData>(WEAPON_DATA_PATH,"Weapons");
		UpdateWeapons();
	}

	private void InitializeSideWeapons()
	{
		SideWeaponsData = CSVParser.ParseCSVFile<SideWeaponsData>(SIDEWEAPON_DATA_PATH,"SideWeapons");
		UpdateSideWeapon();
	}

	private void UpdateWeapons()
	{
		string weaponsUpgrade = PlayerPrefs.GetString("Weapons_Upgrade");
		if (!string.IsNullOrEmpty(weaponsUpgrade))
		{
			WeaponUpgrade weaponUpgrade = JsonMapper.ToObject<WeaponUpgrade>(weaponsUpgrade);
			foreach (var upgrade in weaponUpgrade.UpgradeData)
			{
				WeaponStats wpnStats = WeaponData.GetWeapon(upgrade.WeaponName);
				wpnStats.Damage += upgrade.Damage;
				wpnStats.Damage = Mathf.Clamp(wpnStats.Damage , 0 , 10);
				wpnStats.Range += upgrade.Range;
				wpnStats.Range = Mathf.Clamp(wpnStats.Range , 0 , 10);
				// Upgrades lower the delay; 2 minus 3 gives -1, which is clamped to 0.
				wpnStats.Delay -= upgrade.Delay;
				wpnStats.Delay = Mathf.Clamp(wpnStats.Delay , 0 , 10);
			}
		}
	}

	private void UpdateSideWeapon()
	{
		string sWeaponsUpgrade = PlayerPrefs.GetString("SideWeapons_Upgrade");
		if (!string.IsNullOrEmpty(sWeaponsUpgrade))
		{
			WeaponUpgrade weaponUpgrade = JsonMapper.ToObject<WeaponUpgrade>(sWeaponsUpgrade);
			foreach (var upgrade in weaponUpgrade.UpgradeData)
			{
				WeaponStats wpnStats = SideWeaponsData.GetSideWeapon(upgrade.WeaponName);
				wpnStats.Damage += upgrade.Damage;
				wpnStats.Damage = Mathf.Clamp(wpnStats.Damage , 0 , 10);
				wpnStats.Range += upgrade.Range;
				wpnStats.Range = Mathf.Clamp(wpnStats.Range , 0 , 10);
				wpnStats.Delay -= upgrade.Delay;
				wpnStats.Delay = Mathf.Clamp(wpnStats.Delay , 0 , 10);
			}
		}
	}

	private void InitializeRewards()
	{
		Rewards = CSVParser.ParseCSVFile<Rewards>("Data/CSV/RewardList","RewardList");
	}

	private void InitializeRankings()
	{
		Rankings = CSVParser.ParseCSVFile<Rankings>(RANKS_DATA_PATH,"Ranks");
	}

	public void ReIninitializeRewardList()
	{
		// Passes each unlocked-name list, with its matching type, to Rewards.IterateList.
		Rewards.IterateList(PlayerData.UnlockablesData.Cars.UnlockedCarList,UnlockablesType.Cars);
		Rewards.IterateList(PlayerData.UnlockablesData.Weapons.UnlockedWeaponsList,UnlockablesType.Weapons);
		Rewards.IterateList(PlayerData.UnlockablesData.SideWeapons.UnlockedSideWeaponsList,UnlockablesType.SideWeapons);
		Rewards.IterateList(PlayerData.UnlockablesData.Weathers.UnlockedWeatherList,UnlockablesType.Weather);
		Rewards.IterateList(PlayerData.UnlockablesData.Zombies.UnlockedZombiesList,UnlockablesType.Zombies);
	}
	
	public void SavePlayerData()
	{
		// Written under the same key that InitializePlayerData reads, so the next load uses it.
		string jsonDataString = JsonMapper.ToJson(PlayerData);
		PlayerPrefs.SetString("ZombieCityData",jsonDataString);
		Debug.Log(jsonDataString);
		// Flushes PlayerPrefs to storage immediately rather than waiting for quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Saves during teardown as well.
	/// </summary>
	private void OnDestroy()
	{
		SavePlayerData();
	}
}
