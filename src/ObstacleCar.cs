/*
 * A breakable car that explodes when hit by a player projectile or a vehicle or player trigger, or
 * when a "CarHit" notification names it. The explosion shakes the camera, plays effects and sound,
 * damages colliders on layer 9 within 10 units and adds score scaled by the multiplier.
 */
using UnityEngine;

public class ObstacleCar : MonoBehaviour 
{
	public float obstacleHealth = 3f;
	public bool isDestroyed;
	private Material carMaterial;
	private Rigidbody rb;
	public int score = 500;

	private EnemyHitNotification enemyHitData = new EnemyHitNotification();

	private string PlayerProjectile = "PlayerProjectile";
	private string Vehicle = "Vehicle";
	private string Player = "Player";

	/// <summary>
	/// This mask selects layer 9 only.
	/// </summary>
	private int enemyLayerMask = 1 << 9;

	private void Start()
	{
		rb = GetComponent<Rigidbody>();
		carMaterial = GetComponent<Renderer>().material;
		enemyHitData.weaponDamage = 200;
		enemyHitData.damageType = DamageType.Car;
		gameObject.layer = LayerMask.NameToLayer("ObstacleCar");
		gameObject.tag = "CarObstacle";
		NotificationCenter.DefaultCenter().AddObserver (this, "CarHit");
	}

	private void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.CompareTag(PlayerProjectile))
		{
			Explode();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag (Vehicle))
		{
			Explode();
		} else if (other.gameObject.CompareTag (Vehicle) || other.gameObject.CompareTag(Player))
		{
			Explode (true);
		}
	}

	private void CarHit(Notification notif) {

		EnemyHitNotification data = notif.data as EnemyHitNotification;
		// Other cars get the same notification, so only the car named in it explodes.
		if (data.enemyHitGO == gameObject) {
			Explode();
		}
	}

	/// <summary>
	/// Clears the destroyed flag so the car can explode again.
	/// </summary>
	public void ResetState()
	{
		isDestroyed = false;
		if(carMaterial != null)
		{
			carMaterial.color = Color.white;
		}
	}

	private void Explode(bool isPlayer = false)
	{
		// The flag makes the explosion run once until ResetState.
		if(!isDestroyed)
		{
			isDestroyed = true;
			CameraEffects.GetInstance.ShakeCamera(0.5f, new Vector3());
			ParticleManager.instance.Play("Nuke", transform, transform);
			static_audiomanager.getInstance.PlaySound("AudioSFX/explosion1", transform, true);
			ExplosionDamage();
			WorldUI.instance.ShowTextAt(score * UIManager.Instance.scoreMultiplier, transform.position);
			UIManager.Instance.UpdateScore(score * UIManager.Instance.scoreMultiplier);
		}
	}

	private void ExplosionDamage()
	{
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 10f, enemyLayerMask);

		foreach (Collider c in hitColliders)
		{
			EnemyManager.Instance.HitZombie(c.gameObject, 200, DamageType.Car);
		}
	}
}
