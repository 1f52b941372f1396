/*
 * Handles the car's collisions while VehicleHealth reports it alive. Enemies roughly in front are
 * damaged through EnemyManager and pushed away. Obstacles play a collision sound and the bump
 * particle effect. Objects tagged Destroyable are hidden, with a rubble burst at the first contact
 * point. The CollisionEffect property must be set before the car hits an obstacle.
 */
using UnityEngine;

/// <summary>
/// Used for damage and other stuff caused by collision
/// </summary>
public class VehicleFrontCollision : MonoBehaviour
{
    Rigidbody carRigidBody;
    //Singelton
    private static VehicleFrontCollision _instance;

    public static VehicleFrontCollision Instance
    {
        get
        {
            //Check if instance is null and find if null
            if (_instance == null)
                _instance = (VehicleFrontCollision)FindObjectOfType(typeof(VehicleFrontCollision));
            //Return the shared instance
            return _instance;
        }
    }

    Vector3 defaultEffectPosition = new Vector3(0, 1, 3);

    public EnemyHitNotification enemyHitNotif = new EnemyHitNotification();

	void Start ()
    {
        enemyHitNotif.weaponDamage = 150;
        enemyHitNotif.damageType = DamageType.Car;

        carRigidBody = GetComponent<Rigidbody>();

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    private void OnCollisionEnter(Collision col)
    {
        if (VehicleHealth.Instance.isAlive)
        {
            if (col.gameObject.tag == "Enemy")
            {
                Rigidbody enemyRigidBody = col.gameObject.GetComponent<Rigidbody>();

                Vector3 direction = col.transform.position - transform.position;
                
                // Projects the offset to the enemy onto the car's forward axis; anything above
                // -0.5 counts as a front hit, so an enemy slightly behind the car's pivot still
                // counts.
                float forwardDistance = Vector3.Dot(direction, transform.forward);

                if (forwardDistance > -0.5f)
                {
                    OnEnemyHit(col.gameObject);
                    
                    // The impulse is the car's forward unit vector, so the push has magnitude 1
                    // whatever the speed.
                    enemyRigidBody.AddForce(carRigidBody.transform.forward, ForceMode.Impulse);
                }

            }

            if (col.gameObject.layer == LayerMask.NameToLayer("Obstacles") )
            {

                static_audiomanager.getInstance.PlaySound(AudioBank.SHUFFLEAUDIO("AudioSFX/car_collision1", "AudioSFX/car_collision2"), transform,true);

                // An effect that is already playing is left alone, so repeated hits don't restart
                // it.
                if (!CollisionEffect.isPlaying)
                {
                    // Parenting first places the effect at local (0, 1, 3) in the car's frame;
                    // unparenting afterwards lets it play where it is instead of following the
                    // car.
                    CollisionEffect.transform.parent = transform;
                    CollisionEffect.transform.localPosition = defaultEffectPosition;
                    CollisionEffect.Play();
                    CollisionEffect.transform.parent = null;
                }
            }
            if (col.gameObject.CompareTag("Destroyable"))
            {
                col.gameObject.SetActive(false);
                Vector3 point = col.contacts[0].point;
                ParticleManager.instance.Play("rubble_explode", point, Quaternion.LookRotation(point - transform.position));
            }
            
        }
    }

    void OnEnemyHit(GameObject go) {
        EnemyManager.Instance.HitZombie(go, 150, DamageType.Car);
    }

    public ParticleSystem CollisionEffect { get; set; }
}
