using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Applies the profile's unlock lists to the Locks of the scene.
/// </summary>
public static class LockManager
{
	/// <summary>
	/// Only Locks on active objects are found.
	/// </summary>
	public static void Initialize()
	{
		foreach(Lock lockObject in Object.FindObjectsOfType<Lock>())
		{
			lockObject.Initialize();
		}
	}

	public static bool IsUnlocked(string name, UnlockablesType type)
	{
		return GetUnlockedList(type).Contains(name);
	}

	static List<string> GetUnlockedList(UnlockablesType type)
	{
		UnlockablesData unlocked = PlayerPrefsManager.Instance.PlayerData.UnlockablesData;

		switch(type)
		{
		case UnlockablesType.Cars:
			return unlocked.Cars.UnlockedCarList;
		case UnlockablesType.Weapons:
			return unlocked.Weapons.UnlockedWeaponsList;
		case UnlockablesType.SideWeapons:
			return unlocked.SideWeapons.UnlockedSideWeaponsList;
		case UnlockablesType.Weather:
			return unlocked.Weathers.UnlockedWeatherList;
		default:
			return unlocked.Zombies.UnlockedZombiesList;
		}
	}
}
