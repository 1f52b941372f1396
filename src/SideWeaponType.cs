/// <summary>
/// Side weapon choices, with none first as the default value 0.
/// </summary>
public enum SideWeaponType
{
	none,
	Shotgun,
	RocketPod
}
