/// <summary>
/// One weapon's saved upgrade amounts, applied to its WeaponStats values.
/// </summary>
public class WeaponUpgradeData
{
	public WeaponUpgradeData()
	{
	}

	public string WeaponName { get; set; }
	public float Damage { get; set; }
	public float Range { get; set; }
	public float Delay { get; set; }
}
