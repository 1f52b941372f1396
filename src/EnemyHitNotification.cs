using UnityEngine;

/// <summary>
/// What a hit carries: the damage, its type and the object that was hit.
/// </summary>
public class EnemyHitNotification
{
	public float weaponDamage;
	public DamageType damageType;
	public GameObject enemyHitGO;
}
