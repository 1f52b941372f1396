/// <summary>
/// One car's saved upgrade amounts, added to its table stats.
/// </summary>
public class VehiclesUpgradeData
{
	public VehiclesUpgradeData()
	{
	}

	public string CarName { get; set; }
	public float Speed { get; set; }
	public int Health { get; set; }
	public float Defense { get; set; }
}
