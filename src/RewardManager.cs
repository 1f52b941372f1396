/*
 * Grants random unlockable rewards bought with coins and records them in player data and
 * PlayerPrefs. CanOpen checks the balance and records the price. UnlockRandomReward then draws
 * rewards by rarity band, unlocking names not yet owned and upgrading owned ones. It fills
 * currentRewards and Labels, deducts the recorded price and saves. Upgrades rewrite per-type JSON
 * under their own PlayerPrefs keys. New unlocks wait in a list until SetNewLockedRewards passes
 * them to the main menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;

public class RewardManager : MonoBehaviour
{
	
	/// <summary>
	/// Lower bounds of the rarity bands that GetRandomType compares a random value against, from
	/// rarest to most common.
	/// </summary>
	private const float WEATHER_RARITY_VALUE = 0.9f;
	private const float VEHICLE_RARITY_VALUE = 0.8f;
	private const float SIDE_WEAPON_RARITY_VALUE = 0.7f;
	private const float MAIN_WEAPON_RARITY_VALUE = 0.6f;
	
	public List<RewardData> currentRewards{get;private set;}
	/// <summary>
	/// Rewards unlocked for the first time, kept until SetNewLockedRewards is called.
	/// </summary>
	List<RewardData> newUnlockedRewards = new List<RewardData> ();
	
	/// <summary>
	/// One label per entry in currentRewards, at the same index: the reward's name, or the upgrade
	/// text for a repeat.
	/// </summary>
	public List<string> Labels {get;private set;}

	public int RewardCount {get;set;}

	float minValue = 0.1f;
	Rewards rewards;
	PlayerData playerData;
	RewardsAnimator rewardsAnimator;
	string attributeHolder;
	/// <summary>
	/// Price recorded by the last successful CanOpen and deducted by UnlockRandomReward.
	/// </summary>
	int priceHolder;
	
	static RewardManager _instance;
	
	public static RewardManager Instance
	{
		get
		{
			
			// Looked up in the scene once and then cached; stays null if no RewardManager exists.
			if(_instance == null)
				_instance = (RewardManager) FindObjectOfType (typeof(RewardManager));
			
			return _instance;
		}
	}

	// Use this for initialization
	void Start ()
	{
		playerData = PlayerPrefsManager.Instance.PlayerData;
		rewards = PlayerPrefsManager.Instance.Rewards;
		// currentRewards exists only after Start has run.
		currentRewards = new List<RewardData>();
		
		LockManager.Initialize ();
	}
	
	/// <summary>
	/// Random.value falls in [0,1]. Above 0.9 gives Weather, 0.8 to 0.9 Cars, 0.7 to 0.8
	/// SideWeapons, 0.6 to 0.7 Weapons, and the rest Zombies, about 60%. For example, 0.75 gives
	/// SideWeapons.
	/// </summary>
	private UnlockablesType GetRandomType ()
	{
		float rand = Random.value;
		
		if (rand > WEATHER_RARITY_VALUE)
			return UnlockablesType.Weather;
		
		if (rand > VEHICLE_RARITY_VALUE)
			return UnlockablesType.Cars;
		
		if (rand > SIDE_WEAPON_RARITY_VALUE)
			return UnlockablesType.SideWeapons; 
		
		if (rand > MAIN_WEAPON_RARITY_VALUE)
			return UnlockablesType.Weapons;
		
		return UnlockablesType.Zombies;
	}
	
	public void UnlockRandomReward (int rewardsCount=1)
	{
		List<RewardData> holder = new List<RewardData> ();
		List<string> textLabels = new List<string> ();
		
		for(int i=0; i<rewardsCount; i++){
			UnlockablesType type = GetRandomType ();
	
			// Creates a list of rewards of the selected type
			List<RewardData> typeRewards = rewards.RewardList.Where( d => d.UnlockablesType == type).ToList();
			// Selects a random reward in that list
			RewardData rData = typeRewards[ Random.Range( 0, typeRewards.Count)];
			
			// Ownership is checked by name against the list for the reward's type.
			List<string> curUnlockedList = GetUnlockedList (rData);
			string label = null;
			
			// In the main menu a new reward is unlocked at once; it is also queued for
			// SetNewLockedRewards and saved.
			if (!curUnlockedList.Contains (rData.Name)) {
				rData.isNew = true;
				Debug.Log(rData.Name +"   "+ rData.isNew.ToString());
				
				if (Application.loadedLevelName == "MainMenu")
					MainMenuController.Instance.UnlockObject (rData.Name, rData.UnlockablesType);
				
				label = rData.Name;
				newUnlockedRewards.Add (rData);
				SaveReward (rData);
			} else {
				// A repeat becomes a random stat upgrade, and its label is the text that Upgrade
				// builds.
				Upgrade (rData.Name, rData.UnlockablesType);
				label = UpgradeText;
				rData.isNew = false;
			}
			
			holder.Add (rData);
			textLabels.Add (label);
		
		}
		
		currentRewards.Clear ();
		// Replaces both result lists together so their indexes stay paired.
		currentRewards = holder;
		
		Labels = textLabels;

		// Deducts the price from the last CanOpen, so CanOpen must run before this call.
		playerData.CurrencyData.Coins -= priceHolder;
		ReInitialize ();

	}
	
	/// <summary>
	/// Adds the name to its type's unlocked list only if it is absent, then saves the player data.
	/// </summary>
	private void SaveReward (RewardData rData)
	{
		UnlockablesData uData = playerData.UnlockablesData;
		
		switch (rData.UnlockablesType) {
		
		case UnlockablesType.Cars:
			if (!uData.Cars.UnlockedCarList.Contains (rData.Name)) {
				uData.Cars.UnlockedCarList.Add (rData.Name);
			}
			break;
		case UnlockablesType.Zombies:
			if (!uData.Zombies.UnlockedZombiesList.Contains (rData.Name)) {
				uData.Zombies.UnlockedZombiesList.Add (rData.Name);
			}
			break;
		case UnlockablesType.Weapons:
			if (!uData.Weapons.UnlockedWeaponsList.Contains (rData.Name)) {
				uData.Weapons.UnlockedWeaponsList.Add (rData.Name);
			}
			break;
		case UnlockablesType.SideWeapons:
			if (!uData.SideWeapons.UnlockedSideWeaponsList.Contains (rData.Name)) {
				uData.SideWeapons.UnlockedSideWeaponsList.Add (rData.Name);
			}
			break;
		case UnlockablesType.Weather:
			if (!uData.Weathers.UnlockedWeatherList.Contains (rData.Name)) {
				uData.Weathers.UnlockedWeatherList.Add (rData.Name);
			}
			break;
		}
		
		PlayerPrefsManager.Instance.SavePlayerData ();

	}
	
	public bool CanOpen (int value, bool isFree = false)
	{
		
		// The button sound plays on every call, including refused ones.
		static_audiomanager.getInstance.PlaySound ("AudioSFX/button_1", this.transform, false, false);




		// A free open passes whatever the balance, but value is still stored as the price.
		bool canOpen = playerData.CurrencyData.Coins >= value || isFree;
		if (canOpen) {
			priceHolder = value;
		}
		
		return canOpen;
	}
	
	/// <summary>
	/// Refreshes the coin display, saves, then reinitializes LockManager, once directly and once
	/// through Reset.
	/// </summary>
	void ReInitialize ()
	{
		OnScreenManager.instance.SetCoin (playerData.CurrencyData.Coins);
		
		PlayerPrefsManager.Instance.SavePlayerData ();
		LockManager.Initialize ();
		
		Reset ();
	}

	public void PlayBGM ()
	{
		AudioSource bgmSource=static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/rewards_bgm");
	if (bgmSource != null)
		{
			// Other clips are stopped and the reward music started only when its source exists and
			// is not already playing.
			if(!bgmSource.isPlaying)
			{
				static_audiomanager.getInstance.StopClips();
				static_audiomanager.getInstance.PlayMusic("AudioBGM/rewards_bgm", true);
			}
		}
	}

	public void PreloadAudio ()
	{
		StartCoroutine (PreLoadAudio ());
	}


	IEnumerator PreLoadAudio ()
	{
		static_audiomanager am = static_audiomanager.getInstance;
		string[] loadClips = new string[]{ "AudioSFX/button_1", "AudioSFX/explosion", "AudioSFX/Reward", "AudioSFX/explosion1",  "AudioSFX/info_popup" };
		
		am.LoadAudioClips(new string[]{ "AudioBGM/rewards_bgm" }, AudioClipType.BGM);
		// Loads one clip per frame, waiting for the end of the frame between loads so the loading
		// is spread across frames.
		yield return Yielders.EndOfFrame;
		
		for (int i = 0; i < loadClips.Length; i++) {
			am.LoadAudioClips(new string[]{ loadClips [i] }, AudioClipType.SFX);
			yield return Yielders.EndOfFrame;
		}
		
		
	}

	void Reset ()
	{
		LockManager.Initialize ();
	}
	
	private List<string> GetUnlockedList(RewardData rData)
	{
		UnlockablesData unlocked = PlayerPrefsManager.Instance.PlayerData.UnlockablesData;
		
		switch (rData.UnlockablesType) {
		case UnlockablesType.Cars:
			return unlocked.Cars.UnlockedCarList;
			
		case UnlockablesType.Weapons:
			return unlocked.Weapons.UnlockedWeaponsList;
			
		case UnlockablesType.SideWeapons:
			return unlocked.SideWeapons.UnlockedSideWeaponsList;
			
		case UnlockablesType.Weather:
			return unlocked.Weathers.UnlockedWeatherList;
			
		// Any type not listed above maps to the zombies list.
		default:
			return unlocked.Zombies.UnlockedZombiesList;
		
		}
	}
	
	/// <summary>
	/// Only cars, weapons and side weapons have upgrades, so Zombies and Weather change nothing
	/// here and their UpgradeText is the reward's name.
	/// </summary>
	private void Upgrade(string objName,UnlockablesType uType){
		
		UpgradeText = objName;
		
		switch (uType) {
		
		case UnlockablesType.Cars:
			UpgradeVehicle (objName);
			break;
		case UnlockablesType.Weapons:
		case UnlockablesType.SideWeapons:
			UpgradeWeapons(objName,uType);
			break;
		}
		// Runs after every upgrade attempt, including types that change nothing.
		PlayerPrefsManager.Instance.ReInit();
	}
	public string UpgradeText{get;private set;}
	
	private void UpgradeVehicle (string carName){
		
		VehiclesUpgradeData vData = null;
		VehiclesUpgrade vUpgrade = new VehiclesUpgrade ();
		
		// Loads the stored vehicle upgrade collection, or starts a new one, and makes sure this
		// car has an entry before it is changed.
		if (PlayerPrefs.HasKey ("Vehicles_Upgrade")) {
			string json = PlayerPrefs.GetString ("Vehicles_Upgrade");
			vUpgrade = JsonMapper.ToObject<VehiclesUpgrade> (json);
			
			vData = vUpgrade.GetData(carName);
			
			if(vData == null){
				vData = new VehiclesUpgradeData();
				vData.CarName = carName;
				vUpgrade.UpgradeData.Add(vData);
				vData = vUpgrade.GetData(carName);
			}
			
		} else {
			List<VehiclesUpgradeData> uData = new List<VehiclesUpgradeData> ();
			vData = new VehiclesUpgradeData ();
			vData.CarName = carName;
			uData.Add (vData);
			vUpgrade.UpgradeData = uData;
			vData = vUpgrade.GetData(carName);
		}
		
		Vehicles vehicles = PlayerPrefsManager.Instance.VehiclesData;
		CarStats stats = vehicles.GetVehicle(carName);
		float upgradeValue = 0;
		string upgradeType = GetRandomAttributeOfType<VehicleAttributes> ();
		if (upgradeType == VehicleAttributes.Defense.ToString ()) {
			// Defense gains between 0.1 and the car's maximum, rounded to two decimals. The
			// display value is ten times the stored gain.
			upgradeValue = Mathf.Round (Random.Range (minValue, stats.MaxDefUpgrade) * 100f) / 100f;
			vData.Defense += upgradeValue;
			upgradeValue *= 10f;
		} else if (upgradeType == VehicleAttributes.Health.ToString ()) {
			// Health gains a whole number from 10 up to, but not including, MaxHPUpgrade.
			int rand = Random.Range (10, stats.MaxHPUpgrade);
			vData.Health += rand;
			upgradeValue = rand;
		} else {
			// Any other attribute is treated as Speed and rounded to one decimal. A gain of 0.4 is
			// shown as +4.
			upgradeValue = Mathf.Round (Random.Range (minValue, stats.MaxSpeedUpgrade) * 10f) / 10f;
			vData.Speed += upgradeValue;
			upgradeValue *= 10f;
		}
		
		UpgradeText = "+" + upgradeValue.ToString () + " " + upgradeType;
		
		
		// The whole collection is written back, so other cars' stored upgrades are kept.
		string jsonData = JsonMapper.ToJson (vUpgrade);
		
		PlayerPrefs.SetString ("Vehicles_Upgrade", jsonData);
		PlayerPrefs.Save ();	
	}
	
	private void UpgradeWeapons(string weaponName, UnlockablesType uType){
		
		WeaponUpgradeData wData = null;
		WeaponUpgrade wUpgrade = new WeaponUpgrade ();
		
		// Main weapons and side weapons keep separate upgrade collections under different keys.
		string key = uType == UnlockablesType.Weapons ? "Weapons_Upgrade" : "SideWeapons_Upgrade";
		
		if (PlayerPrefs.HasKey (key)) {
			string json = PlayerPrefs.GetString (key);
			wUpgrade = JsonMapper.ToObject<WeaponUpgrade> (json);
			
			wData = wUpgrade.GetData(weaponName);
			
			if(wData == null){
				wData = new WeaponUpgradeData();
				wData.WeaponName = weaponName;
				wUpgrade.UpgradeData.Add(wData);
				wData = wUpgrade.GetData(weaponName);
			}
			
		} else {
			List<WeaponUpgradeData> uData = new List<WeaponUpgradeData> ();
			wData = new WeaponUpgradeData ();
			wData.WeaponName = weaponName;
			uData.Add (wData);
			wUpgrade.UpgradeData = uData;
			wData = wUpgrade.GetData(weaponName);
		}
		
		WeaponData weaponData = PlayerPrefsManager.Instance.WeaponData;
		WeaponStats stats = null;
		string operLabel=string.Empty;
		
		if (uType == UnlockablesType.Weapons) {
			stats = weaponData.GetWeapon(weaponName);
		} else {
			stats = PlayerPrefsManager.Instance.SideWeaponsData.GetSideWeapon(weaponName);
		}
		
		UpgradeText = null;
		float upgradeValue = 0;
		string upgradeType = GetRandomAttributeOfType<WeaponAttributes> ();
		if (upgradeType == WeaponAttributes.Damage.ToString ()) {
			upgradeValue = Mathf.Round (Random.Range (minValue, stats.MaxDamageUpgrade) * 100f) / 100f;
			wData.Damage += upgradeValue;
			operLabel="+";
			
		} else if (upgradeType == WeaponAttributes.Range.ToString ()) {
			
			// Range gains a whole number from 10 up to the weapon's maximum.
			upgradeValue = Mathf.Round (Random.Range (10f, stats.MaxRangeUpgrade));
			wData.Range += upgradeValue;
			operLabel="+";
			
		} else {
			upgradeValue = Mathf.Round (Random.Range (minValue, stats.MaxDelayUpgrade) * 10f) / 10f;
			wData.Delay += upgradeValue;
			// For the delay branch the label becomes "-" and the type reads " Delay" with a
			// leading space.
			upgradeType=" Delay";
			operLabel="-";
			
		}
		// The shown number is ten times the gain, truncated. A damage gain of 0.37 shows as +3,
		// and a range gain of 25 as +250.
		UpgradeText = operLabel + ((int)(upgradeValue*10)).ToString () + " "+upgradeType;
		
		string jsonData = JsonMapper.ToJson (wUpgrade);
		PlayerPrefs.SetString (key, jsonData);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Picks a member of enum T with equal odds, returns its name and also stores it in
	/// attributeHolder.
	/// </summary>
	private string GetRandomAttributeOfType<T> (){
		
		System.Array enumValues = System.Enum.GetValues(typeof(T));
		int rand = Random.Range (0, enumValues.Length);
		string id = enumValues.GetValue(rand).ToString();
		
		attributeHolder = id;
		
		return id;
	}
	
	/// <summary>
	/// Unlocks each queued reward in the menu only while MainMenu is loaded, but clears the queue
	/// in any scene.
	/// </summary>
	public void SetNewLockedRewards(){
		
		for(int i=0; i<newUnlockedRewards.Count; i++){
			
			if (Application.loadedLevelName == "MainMenu")
				MainMenuController.Instance.UnlockObject (newUnlockedRewards [i].Name, newUnlockedRewards [i].UnlockablesType);
		
		}
		
		newUnlockedRewards.Clear ();
			
	}
}
