using System.Collections.Generic;

/// <summary>
/// Side weapon stats parsed from the side weapon CSV; SideWeapons is filled by the parser.
/// </summary>
public class SideWeaponsData
{
	public SideWeaponsData()
	{
	}

	public List<WeaponStats> SideWeapons { get; set; }

	/// <summary>
	/// Returns null when no side weapon has that name.
	/// </summary>
	public WeaponStats GetSideWeapon(string weaponName)
	{
		return SideWeapons.Find(x => x.WeaponName == weaponName);
	}
}
