using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Knows the block's destroyable objects (children tagged Destroyable), found once when the pool
/// spawns the block, and shows them again whenever the block is enabled for use.
/// </summary>
public class CityBlockSettings : MonoBehaviour 
{
	const string DestroyableTag = "Destroyable";

	private List<GameObject> destroyableObjects = new List<GameObject>();

	void OnEnable()
	{
		foreach(GameObject destroyable in destroyableObjects)
		{
			destroyable.SetActive(true);
		}
	}

	public void FindDestroyableObjects()
	{
		destroyableObjects.Clear();
		foreach(Transform child in GetComponentsInChildren<Transform>(true))
		{
			if(child.CompareTag(DestroyableTag))
			{
				destroyableObjects.Add(child.gameObject);
			}
		}
	}
}
