/*
 * When a trigger tagged "Enemy" or "ObstacleCar" enters and its BaseZombie AI is alive, posts
 * "OnLaserHit" with that object through the notification center.
 */
using System;
using UnityEngine;


public class LaserCollision : MonoBehaviour
{
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Enemy" || col.gameObject.tag=="ObstacleCar")
		{
			if(col.GetComponent<BaseZombie>().AI.lifeState == Model.Enum.LifeState.ALIVE)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "OnLaserHit", col.gameObject);
			}
		}
	}
}
