/*
 * Groups the names of unlocked cars, weathers, zombies, weapons and side weapons, each kept in its
 * own wrapper's string list. The wrappers and lists start null and are filled by JSON loading.
 * PlayerPrefsManager passes each list to the reward list.
 */
using System.Collections.Generic;

public class UnlockablesData
{
	public UnlockablesData()
	{
	}

	public UnlockedCar Cars { get; set; }
	public UnlockedWeather Weathers { get; set; }
	public UnlockedZombie Zombies { get; set; }
	public UnlockedWeapons Weapons { get; set; }
	public UnlockedSideWeapons SideWeapons { get; set; }
}

public class UnlockedCar
{
	public UnlockedCar()
	{
	}
	public List<string> UnlockedCarList { get; set; }
}

public class UnlockedWeapons
{
	public UnlockedWeapons()
	{
	}
	public List<string> UnlockedWeaponsList { get; set; }
}

public class UnlockedSideWeapons
{
	public UnlockedSideWeapons()
	{
	}
	public List<string> UnlockedSideWeaponsList { get; set; }
}

public class UnlockedWeather
{
	public UnlockedWeather()
	{
	}
	public List<string> UnlockedWeatherList { get; set; }
}

public class UnlockedZombie
{
	public UnlockedZombie()
	{
	}
	public List<string> UnlockedZombiesList { get; set; }
}
