using System.Collections.Generic;

/// <summary>
/// Main weapon stats parsed from the weapon CSV; Weapons is filled by the parser.
/// </summary>
public class WeaponData
{
	public WeaponData()
	{
	}

	public List<WeaponStats> Weapons { get; set; }

	/// <summary>
	/// Returns null when no weapon has that name.
	/// </summary>
	public WeaponStats GetWeapon(string weaponName)
	{
		return Weapons.Find(x => x.WeaponName == weaponName);
	}
}
