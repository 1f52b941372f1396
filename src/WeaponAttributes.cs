/// <summary>
/// The three weapon stats that WeaponUpgradeData also stores per weapon.
/// </summary>
public enum WeaponAttributes
{
	Damage,
	Range,
	Delay
}
