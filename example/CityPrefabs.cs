// The city's pieces: blocks, side blocks, exits, missions and loot patterns.
using UnityEngine;

public static partial class Host
{
	/// <summary>Blocks stand 188 apart (blockSize 190 less the 2-unit offset); a block's sides are 94 from its centre.</summary>
	const float BlockSpacing = 188f;

	/// <summary>The Game scene's city objects: CityManager with its A* grid (20 nodes per 190 units), BlockFactory, GameEventManager.</summary>
	static void BuildCityObjects()
	{
		GameObject city = Obj("CityManager", null, typeof(AstarPath));
		city.AddComponent<CityManager>().aStar = city.GetComponent<AstarPath>();
		city.GetComponent<AstarPath>().astarData.gridGraph.nodeSize = 9.5f;
		Obj("BlockFactory", null, typeof(BlockFactory));
		Obj("GameEventManager", null, typeof(GameEventManager));
	}

	/// <summary>A block: its trigger area, four intersections and path probes in ExitDirection order,
	/// a road cross (layer Road), two spawn points (one on the road), a mission anchor.</summary>
	static GameObject CenterBlockPrefab()
	{
		GameObject root = Obj("CenterBlock", null, typeof(CityBlock), typeof(CityBlockSettings));
		root.layer = LayerMask.NameToLayer("CityBlock");
		Solid(root, new Vector3(BlockSpacing, 20f, BlockSpacing)).isTrigger = true;
		CityBlock block = root.GetComponent<CityBlock>();
		block.blockSize = new Vector3(190f, 0f, 190f);
		block.pathChecker = Obj("PathChecker", root.transform).AddComponent<PathChecker>();
		block.interSections = new InterSectionController[4];
		Vector3[] sides = { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };
		for (int i = 0; i < 4; i++)
		{
			ExitDirection direction = (ExitDirection)i;
			block.interSections[i] = Obj("InterSection" + direction, root.transform).AddComponent<InterSectionController>();
			block.interSections[i].transform.localPosition = sides[i] * BlockSpacing * 0.5f;
			PathCollider probe = Obj("PathCollider" + direction, block.pathChecker.transform).AddComponent<PathCollider>();
			probe.checkerDirection = direction;
			probe.transform.localPosition = sides[i] * BlockSpacing;
			Set(block.pathChecker, direction.ToString().ToLower() + "Collider", probe);
		}
		foreach (Vector3 size in new[] { new Vector3(20f, 1f, BlockSpacing), new Vector3(BlockSpacing, 1f, 20f) })
		{
			GameObject road = Obj("Road", root.transform);
			road.layer = LayerMask.NameToLayer("Road");
			road.transform.localPosition = new Vector3(0f, -2f, 0f);
			Solid(road, size);
		}
		block.spawnPoints = new SpawnPoint[] { Obj("SpawnPoint", root.transform).AddComponent<PlayerSpawnPoint>(), Obj("SpawnPoint", root.transform).AddComponent<PlayerSpawnPoint>() };
		block.spawnPoints[0].transform.localPosition = new Vector3(0f, 0f, 40f);
		block.spawnPoints[1].transform.localPosition = new Vector3(40f, 0f, 40f);
		block.missionAnchor = Obj("MissionAnchor", root.transform).transform;
		return root;
	}

	static GameObject SideBlockPrefab() { return Solid(Obj("SideBlock"), new Vector3(20f, 10f, 4f)).gameObject; }

	static GameObject ExitPrefab() { return Solid(Obj("Exit"), new Vector3(20f, 1f, 4f)).gameObject; }

	static GameObject LootPatternPrefab() { return Obj("LootPattern"); }

	/// <summary>One mission object per MissionType of the tables.</summary>
	static GameObject[] MissionPrefabs()
	{
		return new[] { Obj("Kill", null, typeof(BaseMission)), Obj("Survive", null, typeof(BaseMission)) };
	}
}
