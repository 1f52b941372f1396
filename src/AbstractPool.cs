/*
 * Keeps, for each prefab in the inspector list, a set of inactive instances parked under one
 * container object, and hands out their T components by prefab name. On first enable it builds the
 * container and, unless creation is deferred, fills every list. Later enables return all instances
 * to the container and replace destroyed ones. Lookups rotate through a list using a per-entry
 * counter, or append fresh instances when soft pooling is asked for. Returned objects are still
 * inactive under the container, so callers activate and place them, and PoolObject or PoolAll
 * parks them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class AbstractPool<T> : MonoBehaviour {
	/// <summary>
	/// When true, Initialize builds no instances, and a caller must run CreatePoolForPrefabs or
	/// CreatePrefabsPerFrame after it.
	/// </summary>
	[SerializeField] public bool manualInitialize = false;
	[SerializeField]  public GameObject[] prefabs;
	public int defaultBuffer = 10;
	/// <summary>
	/// Zero until Initialize copies defaultBuffer, so lists created before that come out empty.
	/// </summary>
	private int maxBuffer;

	/// <summary>
	/// One list per prefab, in the same order as prefabs.
	/// </summary>
	protected List<Unit<T>>[] pooledObjects
	{
		get;
		set;
	}

	protected GameObject container;
	protected bool initialized = false;
	
	private void OnEnable()
	{
		OnEnabled();
	}

	protected virtual void OnEnabled()
	{
		if (!initialized)
		{
			Initialize(transform, GetType().ToString());
		}
		else
		{
			RefillMissingObjects();
		}
	}

	/// <summary>
	/// Must run before any creation call, since it sets the container and maxBuffer that they rely
	/// on.
	/// </summary>
	protected void Initialize(Transform parent, string poolName)
	{
		GameObject g = new GameObject(poolName);
		g.transform.parent = parent;
		container = g;

		//if no predefined length incase of error
		maxBuffer = defaultBuffer;

		pooledObjects = new List<Unit<T>>[prefabs.Length];

		if (!manualInitialize)
		{
			CreatePoolForPrefabs();
		}
	}

	/// <summary>
	/// Pools everything first, then replaces destroyed entries in the first maxBuffer slots of each
	/// list.
	/// </summary>
	public void RefillMissingObjects()
	{
		PoolAll();
		for (int i = 0; i < prefabs.Length; i++)
		{
			for (int j = 0; j < maxBuffer; j++)
			{
				if (isMissing(pooledObjects[i][j]))
				{
					pooledObjects[i][j] = new Unit<T>(Spawned(prefabs[i]));
				}
			}
		}
	}

	public void CreatePoolForPrefabs()
	{
		pooledObjects = new List<Unit<T>>[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i++)
		{
			pooledObjects[i] = new List<Unit<T>>();

			for (int j = 0; j < maxBuffer; j++)
			{
				pooledObjects[i].Add(new Unit<T>(Spawned(prefabs[i])));
			}
		}
		initialized = true;
	}

	/// <summary>
	/// Builds the same lists as CreatePoolForPrefabs, spread over frames. Before each instance, if
	/// 1/deltaTime is below Loader.MinFPS it waits a frame; a 0.05 s frame reads as 20 fps.
	/// </summary>
	public IEnumerator CreatePrefabsPerFrame()
	{ 
		pooledObjects = new List<Unit<T>>[prefabs.Length];
		for (int i = 0; i < prefabs.Length; i++)
		{
			pooledObjects[i] = new List<Unit<T>>();

			for (int j = 0; j < maxBuffer; j++)
			{
				if (1.0f / Time.deltaTime < Loader.MinFPS)
					yield return Yielders.EndOfFrame;
				pooledObjects[i].Add(new Unit<T>(Spawned(prefabs[i])));
			}
		}
		initialized = true;
		yield break;
	}

	protected virtual GameObject Spawned(GameObject prefab)
	{
		GameObject g = Instantiate(prefab);
		// Instantiate appends "(Clone)"; restoring the prefab name keeps GetUnit's name match
		// working.
		g.name = prefab.name;
		PoolObject(g);
		return g;
	}

	/// <summary>
	/// Ignores null. Otherwise it deactivates the object, reparents it to the container and resets
	/// it to the origin, so the container must already exist.
	/// </summary>
	public virtual void PoolObject(GameObject g)
	{
		if (g == null)
		{
			return;
		}
		g.SetActive(false);
		g.transform.SetParent(container.transform);
		g.transform.position = Vector3.zero;
		g.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Recreates destroyed entries first, then parks any entry that is active or outside the
	/// container.
	/// </summary>
	public virtual void PoolAll()
	{
		for (int i = 0; i < pooledObjects.Length; i++)
		{
			for (int j = 0; j < pooledObjects[i].Count; j++)
			{
				if(pooledObjects[i][j].gameObject == null)
				{
					pooledObjects[i][j] = new Unit<T>(Spawned(prefabs[i]));
				}
				if (pooledObjects[i][j].gameObject.transform.parent != container.transform 
					|| pooledObjects[i][j].gameObject.activeSelf)
				{
					PoolObject(pooledObjects[i][j].gameObject);
				}
			}
		}
	}

	//Hard pool from first prefab
	public virtual T GetUnit()
	{
		return GetUnit(prefabs[0].name);
	}

	public virtual T GetUnit(int index)
	{
		return GetUnit(prefabs[index].name);
	}

	//Gets random object from pool, hard pools if none found
	public T GetRandomUnit(bool hardPool = true)
	{
		T unit = default(T);
		int rand = Random.Range(0, prefabs.Length);
		// Any child of the container may be picked, from any prefab; rand only matters when the
		// container is empty or the pick is missing.
		if (container.transform.childCount > 0)
		{
			int randChild = Random.Range(0, container.transform.childCount);

			Transform child = container.transform.GetChild(randChild);
			unit = child.GetComponent<T>();
		}
		else
		{
			if (hardPool)
			{
				unit = GetUnit(prefabs[rand].name);
			}
			else
			{
				// The new instance is parked in the container, so the recursive call finds a
				// child.
				pooledObjects[rand].Add(new Unit<T>(Spawned(prefabs[rand])));
				unit = GetRandomUnit(true);
			}
		}
		
		if (isMissing(unit))
		{
			Debug.LogWarning("Missing Object " + prefabs[rand].name + ", Pooled hard");
			unit = GetUnit(prefabs[rand].name);
		}
		return unit;
	}

	/// <summary>
	/// Uses the first list whose first entry's name contains name, so "Car" also matches "CarBig"
	/// if that list comes earlier; returns default(T) when no list matches.
	/// </summary>
	public T GetUnit(string name, bool hardPool = true)
	{
		T unit = default(T);
		for (int i = 0; i < pooledObjects.Length; i++)
		{
			if (pooledObjects[i][0].name.Contains(name))
			{
				// Only the first entry's priority is read, because the loop breaks after one pass.
				// Each call bumps it. With maxBuffer 10, calls 1 to 10 return entries 0 to 9, and
				// call 11 returns entry 0 and sets the count to 1, so call 12 returns entry 1.
				for (int j = 0; j < pooledObjects[i].Count; j++)
				{
					//replaces missing units
					if(isMissing(pooledObjects[i][j]))
					{
						 pooledObjects[i][j] = new Unit<T>(Spawned(prefabs[i]));
					}
					//looks for unused units first and returns
					pooledObjects[i][j].priority++;
					if (pooledObjects[i][j].priority > maxBuffer)
					{
						pooledObjects[i][j].priority = 1;
						unit = pooledObjects[i][j].component;
						// With hardPool false, both branches append a new instance and return it,
						// so the list grows by one per call.
						if (!hardPool)
						{
							pooledObjects[i].Add(new Unit<T>(Spawned(prefabs[i])));
							unit = pooledObjects[i][pooledObjects[i].Count-1].component;
						}
					}
					//uses soft pooling if no object available
					else if (!hardPool)
					{
						pooledObjects[i].Add(new Unit<T>(Spawned(prefabs[i])));
						unit = pooledObjects[i][pooledObjects[i].Count-1].component;
					}
					//hardpooling from existing pool
					else
					{
						unit = pooledObjects[i][pooledObjects[i][j].priority -1].component;
					}

					break;
				}
				break;
			}
		}

		return unit;
	}

	private bool isMissing(T component)
	{
		return EqualityComparer<T>.Default.Equals(component, default(T)) || component == null;
	}

	private bool isMissing(Unit<T> unit)
	{
		// Unity's == reports destroyed GameObjects as null, so destroyed entries also count as
		// missing.
		return unit.gameObject == null;
	}

	/// <summary>
	/// Caches the object, its name and its T component, which is null if the prefab lacks one;
	/// priority starts at 0.
	/// </summary>
	protected class Unit<T1>
	{
		public string name;
		public GameObject gameObject;
		public T1 component;
		public int priority;

		public Unit(GameObject g)
		{
			name = g.name;
			gameObject = g;
			priority = 0;
			component = g.GetComponent<T1>();
		}
	}
}
