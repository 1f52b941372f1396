/// <summary>
/// Plain settable data for a car's name, speed, health and defense, and their upgrade maxima.
/// </summary>
public class CarStats
{
	public CarStats()
	{
	}

	public string CarName { get; set; }
	public float Speed { get; set; }
	public int Health { get; set; }
	public float Defense { get; set; }
	public float MaxSpeedUpgrade { get; set; }
	public int MaxHPUpgrade { get; set; }
	public float MaxDefUpgrade { get; set; }
}
