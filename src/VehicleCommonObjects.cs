using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapons and effects every car shares, put under the car by CarManager. Weapons are matched
/// by GameObject name against the weapon name; the match is shown and the others hidden.
/// </summary>
public class VehicleCommonObjects : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> weapons;

	[SerializeField]
	private List<GameObject> sideWeapons;

	public ParticleSystem[] smokeEffects;
	public ParticleSystem[] fireEffects;

	public ParticleSystem VehicleExplosionEffect;
	public ParticleSystem VehicleFireEffect;
	public ParticleSystem BumpEffect;

	public CarCameraTarget CameraPivot;

	private static VehicleCommonObjects _instance;
	public static VehicleCommonObjects Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(VehicleCommonObjects)) as VehicleCommonObjects;
			}
			return _instance;
		}
	}

	public void SetWeapon(string weaponName)
	{
		ShowOnly(weapons, weaponName);
	}

	public void SetSideWeapon(string weaponName)
	{
		ShowOnly(sideWeapons, weaponName);
	}

	private void ShowOnly(List<GameObject> objects, string objectName)
	{
		foreach(GameObject go in objects)
		{
			go.SetActive(go.name.Equals(objectName));
		}
	}
}
