/// <summary>
/// One weapon's table row: base damage, range and delay, plus a maximum upgrade value for each.
/// </summary>
public class WeaponStats
{
	public WeaponStats()
	{
	}

	public string WeaponName { get; set; }
	public float Damage { get; set; }
	public float Range { get; set; }
	public float Delay { get; set; }
	public float MaxDamageUpgrade { get; set; }
	public float MaxRangeUpgrade { get; set; }
	public float MaxDelayUpgrade { get; set; }
}
