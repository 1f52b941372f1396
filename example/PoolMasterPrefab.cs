// Prefab Prefabs/Pool/PoolMaster: the persistent pools and the city pieces' pool.
using UnityEngine;

public static partial class Host
{
	static GameObject BuildPoolMaster()
	{
		GameObject root = Obj("PoolMaster");
		MultiPoolManager manager = root.AddComponent<MultiPoolManager>();
		// Manual, so the pools below wait for ManualInitializePools rather than starting
		// themselves.
		manager.manualInitialize = true;
		root.AddComponent<ParticleManager>();

		// Inactive until ManualInitializePools turns it on; children in ManualInitializePools' order.
		GameObject pools = Obj("Pools", root.transform);
		pools.SetActive(false);
		Set(manager, "poolParent", pools);
		// ParticlePool takes two prefabs; the others take one each, and MissionPool takes as many
		// as MissionPrefabs returns.
		Pool<ParticlePool>(pools, Effect("Nuke"), Effect("rubble_explode"));
		Pool<LaserSparkPool>(pools, Effect("LaserSpark"));
		Pool<BulletPool>(pools, Obj("Bullet"));
		Pool<FlamePool>(pools, Effect("Flame"));
		Pool<MissilePool>(pools, Obj("Missile"));
		Pool<MissionPool>(pools, MissionPrefabs());
		Pool<BlockPool>(pools, Obj("Block"));
		Pool<WeaponPickupPool>(pools, Obj("WeaponPickup"));
		Pool<WorldTextPool>(pools, Obj("WorldText", null, typeof(TextMesh)));
		Pool<WorldUiIndicatorPool>(pools, Obj("WorldUiIndicator"));
		Pool<LootPatternPool>(pools, LootPatternPrefab());

		CityObjects.CityObjectsPool city = Obj("CityObjectsPool", root.transform).AddComponent<CityObjects.CityObjectsPool>();
		Set(city, "centerBlockPrefabs", new[] { CenterBlockPrefab() });
		Set(city, "sideBlockPrefabs", new[] { SideBlockPrefab() });
		Set(city, "exitPrefabs", new[] { ExitPrefab() });
		city.blockLimits = new[] { 10, 20, 40 };
		return root;
	}

	/// <summary>
	/// Adds a pool named after its type, e.g. BulletPool, under parent, so child order is call
	/// order.
	/// </summary>
	static void Pool<T>(GameObject parent, params GameObject[] prefabs) where T : MonoBehaviour
	{
		T pool = Obj(typeof(T).Name, parent.transform).AddComponent<T>();
		Set(pool, "prefabs", prefabs);
		// Every pool is manual as well, like the manager.
		Set(pool, "manualInitialize", true);
	}

	/// <summary>A blank effect: a particle system that plays for a second, then parks itself.</summary>
	static GameObject Effect(string name)
	{
		GameObject effect = Obj(name, null, typeof(WFX_AutoDestructShuriken));
		effect.GetComponent<WFX_AutoDestructShuriken>().OnlyDeactivate = true;
		return effect;
	}
}
