/// <summary>
/// The source of a hit: one of six weapon kinds, or the car.
/// </summary>
public enum DamageType
{
	Gatling,
	TeslaCoil,
	Laser,
	Flamethrower,
	MissileLauncher,
	Gravity,
	Car
}
