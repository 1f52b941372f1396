using UnityEngine;

/// <summary>
/// The car's health, taken from the car table (upgrades included) when the car starts.
/// </summary>
public class VehicleHealth : MonoBehaviour
{
	public ParticleSystem[] smokeEffects;
	public ParticleSystem[] fireEffects;

	public ParticleSystem Exploder;
	public ParticleSystem fire;

	private int health;

	private static VehicleHealth _instance;
	public static VehicleHealth Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(VehicleHealth)) as VehicleHealth;
			}
			return _instance;
		}
	}

	private void Start()
	{
		string carName = PlayerPrefsManager.Instance.PlayerData.CarData.CarName;
		health = PlayerPrefsManager.Instance.VehiclesData.GetVehicle(carName).Health;
	}

	public bool isAlive
	{
		get
		{
			return health > 0;
		}
	}
}
