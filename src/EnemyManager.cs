using UnityEngine;

/// <summary>
/// Hands hits to the zombies and knows the city block the player is in.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	public CityBlock currentCityBlock;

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

	/// <summary>
	/// The hit object may be the zombie or one of its child colliders; the damage goes to the
	/// BaseZombie on it or above it.
	/// </summary>
	public void HitZombie(GameObject go, float damage, DamageType type)
	{
		go.GetComponentInParent<BaseZombie>().TakeDamage(damage);
	}
}
