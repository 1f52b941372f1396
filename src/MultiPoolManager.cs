/*
 * Owns a persistent object whose child pools it finds by type, and keeps them and the city pools
 * in step with scene changes. Awake keeps the first copy alive across scenes, gathers the pools,
 * refreshes them and hooks scene-start loading, so city objects are parked before a scene changes.
 * Refreshing toggles each pool's enabled state, which reruns its OnEnable path.
 * ManualInitializePools fills every pool in a fixed order, optionally spread over frames, while
 * updating an optional label and fill bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiPoolManager : MonoBehaviour 
{
	const int LevelToRefresh = 1;
	const string PoolPath = "Prefabs/Pool/PoolMaster";
	private static MultiPoolManager _instance = null;
	/// <summary>
	/// Uses an existing scene copy if there is one; otherwise it instantiates the prefab at
	/// PoolPath from Resources.
	/// </summary>
	public static MultiPoolManager instance
	{
		get
		{
			_instance = _instance ?? GameObject.FindObjectOfType<MultiPoolManager>();
			_instance = _instance ?? (Instantiate(Resources.Load(PoolPath)) as GameObject).GetComponent<MultiPoolManager>();
			return _instance;
		}
	}

	[SerializeField] private GameObject poolParent;
	[SerializeField] private Component[] childComponents;
	/// <summary>
	/// Static, so it survives scene loads; any later copy is destroyed in Awake.
	/// </summary>
	public static bool hasInstance = false;
	public bool manualInitialize = false;

	void Awake()
	{
		if (hasInstance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(this);
			hasInstance = true;
			childComponents = GetPools();
			RefreshPools();
			TransitionManager.instance.onSceneStartLoad += OnSceneStartLoad;
			Debug.Log("OnSceneStartLoad");
		}
	}

	public void InitializePools()
	{
		// Does nothing once pools are gathered; an empty array makes it search again.
		if (childComponents.Length > 0)
		{
			return;
		}

		childComponents = GetPools();
	}

	/// <summary>
	/// Unity's scene-loaded message; only build index LevelToRefresh triggers a refresh.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		if (level == LevelToRefresh)
		{
			RefreshPools();
		}
	}

	private Component[] GetPools()
	{
		List<Component> components = new List<Component>();

		Component[] allComponents  = GetComponentsInChildren<Component>(true);
		foreach (var c in allComponents)
		{
			// Only the direct base type is checked, so a class deriving from a subclass of
			// AbstractPool<> is not gathered.
			if (c.GetType().BaseType.IsGenericType && 
				c.GetType().BaseType.GetGenericTypeDefinition() == typeof(AbstractPool<>))
			{
				components.Add(c);
			}
		}

		return components.ToArray();
	}

	public void RefreshPools()
	{
		// Disabling and then enabling fires OnEnable, so an initialized pool refills. The first
		// disabled pool ends the method, which skips the remaining pools and the city refill.
		foreach (var c in childComponents)
		{
			if (!(c as Behaviour).enabled)
			{
				return;
			}
			(c as Behaviour).enabled = false;
			(c as Behaviour).enabled = true;
		}

		PoolCity();

		CityObjects.CityObjectsPool cityPools = CityObjects.CityObjectsPool.instance;
		if (cityPools != null)
		{
			for (int i = 0; i < cityPools.pools.Count; i++)
			{
				cityPools.pools[i].RefillMissingObjects();
			}
		}
	}

	public void PoolCity()
	{
		CityObjects.CityObjectsPool pool = CityObjects.CityObjectsPool.instance;
		// Skips when there is no city pool or it reports isCollected.
		if (pool != null && !pool.isCollected)
		{
			MissionPool.instance.PoolAll();
			BulletPool.instance.PoolAll();
			WeaponPickupPool.instance.PoolAll();
			WorldTextPool.instance.PoolAll();
			WorldUiIndicatorPool.instance.PoolAll();
			// Blocks still in the city reset through OnPool, as CityObjectsPool.PoolObject does for one.
			foreach (BlockSpawnerController block in FindObjectsOfType<BlockSpawnerController>())
			{
				block.OnPool.Invoke();
			}

			for (int i = 0; i < pool.pools.Count; i++)
			{
				pool.pools[i].PoolAll();
			}
		}
	}

	private void OnSceneStartLoad(string sceneName)
	{
		PoolCity();
	}

	public IEnumerator ManualInitializePools(UnityEngine.UI.Text text = null, UnityEngine.UI.Image fill = null)
	{
		poolParent.SetActive(true);
		Debug.Log(childComponents.Length);
		string desc = "Loading";
		float fillRate = 0;
		// The case number maps a child index to a pool type, so the order of GetPools' result,
		// which follows the hierarchy, must match these cases. Indexes past 10 are skipped but
		// still advance the bar.
		for (int i = 0; i < childComponents.Length; i++)
		{
			switch (i)
			{
			case 0:
				if (!manualInitialize)
				{
					// GetComponent called on a component searches that component's GameObject.
					childComponents[i].GetComponent<AbstractPool<ParticleSystem>>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<AbstractPool<ParticleSystem>>().CreatePrefabsPerFrame());
				}
				// The label is set after each pool finishes, so it names the stage just done.
				desc = "SETTING UP SPECIAL EFFECTS";
				break;
			case 1:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<LaserSparkPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<LaserSparkPool>().CreatePrefabsPerFrame());
				}
				desc = "SETTING UP SPECIAL EFFECTS";
				break;
			case 2:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<BulletPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<BulletPool>().CreatePrefabsPerFrame());
				}
				desc = "RELOADING GATLING GUN";
				break;
			case 3:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<FlamePool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<FlamePool>().CreatePrefabsPerFrame());
				}
				desc = "RELOADING GATLING GUN";
				break;
			case 4:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<MissilePool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<MissilePool>().CreatePrefabsPerFrame());
				}
				desc = "POLISHING MISSILES";
				break;
			case 5:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<MissionPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<MissionPool>().CreatePrefabsPerFrame());
				}
				desc = "INFECTING CIVILIANS";
				break;
			case 6:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<BlockPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<BlockPool>().CreatePrefabsPerFrame());
				}
				desc = "CLEANING THE STREET";
				break;
			case 7:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<WeaponPickupPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<WeaponPickupPool>().CreatePrefabsPerFrame());
				}
				desc = "ORIENTING THE ZOMBIES";
				break;
			case 8:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<WorldTextPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<WorldTextPool>().CreatePrefabsPerFrame());
				}
				desc = "ORIENTING THE ZOMBIES";
				break;
			case 9:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<WorldUiIndicatorPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<WorldUiIndicatorPool>().CreatePrefabsPerFrame());
				}
				desc = "FINISHING PAINT JOBS";
				break;
			case 10:
				if (!manualInitialize)
				{
					childComponents[i].GetComponent<LootPatternPool>().CreatePoolForPrefabs();
				}
				else
				{
					yield return StartCoroutine(childComponents[i].GetComponent<LootPatternPool>().CreatePrefabsPerFrame());
				}
				desc = "LOANING YOUR REWARDS";
				break;
			}

			if (text != null)
			{
				text.text = desc;
			}

			if (fill != null)
			{
				// Lerps from 0.75 toward 0.3; with 11 pools, i of 0 gives 0.75 and i of 10 gives
				// about 0.34.
				fill.fillAmount = Mathf.Lerp(0.75f, 0.3f, (float)i / childComponents.Length);
			}
		}

		// City pools fill last, either in one pass or as one coroutine each.
		if (!manualInitialize)
		{
			for (int i = 0; i < CityObjects.CityObjectsPool.instance.pools.Count; i++)
			{
				CityObjects.CityObjectsPool.instance.pools[i].CreatePoolForPrefabs();
			}
		}
		else
		{
			for (int i = 0; i < CityObjects.CityObjectsPool.instance.pools.Count; i++)
			{
				yield return StartCoroutine(CityObjects.CityObjectsPool.instance.pools[i].CreatePrefabsPerFrame());
				if (fill != null)
				{
					// i of 0 gives 0.3, and i of 3 or more gives 0, because Lerp clamps its
					// parameter.
					fill.fillAmount = Mathf.Lerp(0.3f, 0, i / 3.0f);
				}
			}
		}

		if (text != null)
		{
			text.text = "ALMOST DONE";
		}
	}
}
