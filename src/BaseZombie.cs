using UnityEngine;

/// <summary>
/// A zombie: its health and its AI's life state, which turns DEAD once the health reaches zero.
/// </summary>
public class BaseZombie : MonoBehaviour
{
	public float health = 100f;

	public ZombieAI AI = new ZombieAI();

	/// <summary>
	/// Set while the zombie waits in a spawn point's queue.
	/// </summary>
	public bool isQueued;

	public void TakeDamage(float damage)
	{
		health -= damage;
		if(health <= 0f)
		{
			AI.lifeState = Model.Enum.LifeState.DEAD;
		}
	}

	/// <summary>
	/// Turns the zombie's colliders and renderers, its own and its children's, on or off.
	/// </summary>
	public void ToggleComponents(bool toggle)
	{
		foreach(Collider c in GetComponentsInChildren<Collider>(true))
		{
			c.enabled = toggle;
		}
		foreach(Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.enabled = toggle;
		}
	}
}
