using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands hits to the zombies and knows the city block the player is in.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	public CityBlock currentCityBlock;

	/// <summary>
	/// The zombie that the stage's zombies are copied from.
	/// </summary>
	public BaseZombie zombieTemplate;

	private static EnemyManager _instance;
	public static EnemyManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(EnemyManager)) as EnemyManager;
			}
			return _instance;
		}
	}

	void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "OnLaserHit");
	}

	/// <summary>
	/// Makes the stage's ZombiesCount zombies, taking its kinds in turn, and queues each on the
	/// spawn points of the player's block.
	/// </summary>
	public void SpawnStageZombies()
	{
		List<ZombieData> kinds = StageDataHolder.Instance.Zombies;
		for(int i = 0; i < StageDataHolder.Instance.StageData.ZombiesCount; i++)
		{
			BaseZombie zombie = Instantiate(zombieTemplate);
			ZombieData kind = kinds[i % kinds.Count];
			zombie.name = kind.Name;
			zombie.health = kind.Health;
			zombie.gameObject.SetActive(true);
			currentCityBlock.RespawnZombie(zombie);
		}
	}

	void OnLaserHit(Notification notification)
	{
		HitZombie((GameObject)notification.data, PlayerPrefsManager.Instance.WeaponData.GetWeapon("Laser").Damage, DamageType.Laser);
	}

	/// <summary>
	/// The hit object may be the zombie or one of its child colliders; the damage goes to the
	/// BaseZombie on it or above it.
	/// </summary>
	public void HitZombie(GameObject go, float damage, DamageType type)
	{
		go.GetComponentInParent<BaseZombie>().TakeDamage(damage);
	}
}
