using System.Collections.Generic;

/// <summary>
/// Saved car upgrades, kept as JSON in PlayerPrefs and added to the table stats.
/// </summary>
public class VehiclesUpgrade
{
	public VehiclesUpgrade()
	{
	}

	public List<VehiclesUpgradeData> UpgradeData { get; set; }

	/// <summary>
	/// Returns null when that car has no upgrade yet.
	/// </summary>
	public VehiclesUpgradeData GetData(string carName)
	{
		return UpgradeData.Find(x => x.CarName == carName);
	}
}
