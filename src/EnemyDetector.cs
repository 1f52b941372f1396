/*
 * Raises OnEnemyCollided when a trigger collider tagged "Enemy" enters, if anything is subscribed.
 */
using System;
using UnityEngine;


public class EnemyDetector : MonoBehaviour
{
	public Action OnEnemyCollided;
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Enemy")
		{
			if (OnEnemyCollided != null)
			{
				OnEnemyCollided();
			}
		}
	}
}
