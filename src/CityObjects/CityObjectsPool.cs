/*
 * Keeps one pool of city pieces for each of three kinds (center blocks, side blocks and exits),
 * built the first time the component is enabled. Callers take a random piece with GetObjectType
 * and hand it back with PoolObject, which parks it hidden below the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CityObjects {
	public class CityObjectsPool : MonoBehaviour {
		private static CityObjectsPool _instance = null;

		public static CityObjectsPool instance {
			get {
				_instance = _instance ?? GameObject.FindObjectOfType(typeof(CityObjectsPool)) as CityObjectsPool;
				return _instance;
			}
		}

		/// <summary>
		/// Hidden pieces sit at y = -500 under the pool's container.
		/// </summary>
		public class CityPrefabPool : AbstractPool<Transform> {
			Vector3 objPos =  new Vector3(0f, -500f, 0f);
			public CityPrefabPool(GameObject[] prefabs, int buffer, Transform parent, string name) {
				this.prefabs = prefabs;
				this.defaultBuffer = buffer;
				this.manualInitialize = true;

				Initialize(parent, name);
			}

			/// <summary>
			/// Each new instance prepares its spawner and destroyable objects once, as it is
			/// created.
			/// </summary>
			protected override GameObject Spawned(GameObject prefab) {
				GameObject instance = base.Spawned(prefab);

				BlockSpawnerController spawner = instance.GetComponent<BlockSpawnerController>();
				if (spawner != null) {
					spawner.GetBlockElements();
				}

				CityBlockSettings settings = instance.GetComponent<CityBlockSettings>();
				if (settings) {
					settings.FindDestroyableObjects();
				}

				return instance;
			}

			public override void PoolObject(GameObject g) {
				if (g == null) return;

				g.SetActive(false);
				g.transform.SetParent(container.transform);
				g.transform.position = objPos;
				g.transform.rotation = Quaternion.identity;
			}
		}

		[SerializeField] GameObject[] centerBlockPrefabs;
		[SerializeField] GameObject[] sideBlockPrefabs;
		[SerializeField] GameObject[] exitPrefabs;

		/// <summary>
		/// The pools are keyed by index into this array, and lookups cast ObjectType to int. A
		/// lookup finds the right pool only while each enum value equals its index here.
		/// </summary>
		ObjectType[] objectType = new ObjectType[] { ObjectType.CenterBlock, ObjectType.SideBlock, ObjectType.Exit };
		[SerializeField] public int[] blockLimits = new int[] { 10, 10, 20 };
		public Dictionary<int, CityPrefabPool> pools = new Dictionary<int, CityPrefabPool>();
		public bool isCollected = true;

		/// <summary>
		/// Pools are added on the first enable only; a later enable keeps them and their containers.
		/// </summary>
		void OnEnable() {
			if (pools.Count > 0) return;
			for (int i = 0; i < objectType.Length; ++i) {
				CityPrefabPool pool = new CityPrefabPool(DerivePrefab(i), blockLimits[i], transform, objectType[i].ToString());
				pools.Add(i, pool);
			}
		}

		/// <summary>
		/// The piece is activated here. Any spawn makes isCollected false.
		/// </summary>
		public GameObject GetObjectType(ObjectType type) {
			Transform g = pools[(int)type].GetRandomUnit();
			g.gameObject.SetActive(true);
			if (isCollected) {
				isCollected = false;
			}
			return g.gameObject;
		}

		public void PoolObject(GameObject g, ObjectType type) {
			if (g == null)
				return;

			// Only center blocks run their spawner's OnPool before being parked.
			if (type == ObjectType.CenterBlock) {
				g.GetComponent<BlockSpawnerController>().OnPool.Invoke();
			}
			pools[(int)type].PoolObject(g);
		}

		/// <summary>
		/// Index 0, 1 and 2 follow the order of objectType. Any other index falls back to the exit
		/// prefabs.
		/// </summary>
		GameObject[] DerivePrefab(int index) {
			switch (index) {
				case 0:
					return centerBlockPrefabs;
				case 1:
					return sideBlockPrefabs;
				case 2:
					return exitPrefabs;
				default:
					return exitPrefabs;
			}
		}
	}
}
