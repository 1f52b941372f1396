/*
 * Destroys its object once delay seconds of game time have passed.
 */
using UnityEngine;

public class WFX_Demo_DeleteAfterDelay : MonoBehaviour
{
	public float delay = 1.0f;
	void Update () {
		delay -= Time.deltaTime;
		if(delay < 0.0f)
		{
			Destroy(gameObject);
		}
	}
}
