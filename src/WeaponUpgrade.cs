using System.Collections.Generic;

/// <summary>
/// Saved weapon or side weapon upgrades, kept as JSON in PlayerPrefs and applied to the table stats.
/// </summary>
public class WeaponUpgrade
{
	public WeaponUpgrade()
	{
	}

	public List<WeaponUpgradeData> UpgradeData { get; set; }

	/// <summary>
	/// Returns null when that weapon has no upgrade yet.
	/// </summary>
	public WeaponUpgradeData GetData(string weaponName)
	{
		return UpgradeData.Find(x => x.WeaponName == weaponName);
	}
}
