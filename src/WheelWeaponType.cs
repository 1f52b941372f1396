/// <summary>
/// Wheel weapon choices, with none first as the default value 0.
/// </summary>
public enum WheelWeaponType
{
	none,
	Spikes
}
