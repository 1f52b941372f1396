using UnityEngine;
using System.Collections.Generic;

public delegate void PlayerEnteredBlock(CityBlock block);
public delegate void PlayerExitedBlock(CityBlock block);
public delegate void PlayerEnteredMissionBlock(CityBlock block);
public delegate void PlayerExitedMissionBlock(CityBlock block);
/// <summary>
/// One block of the city. Its trigger tells when the car enters or leaves it. Its four
/// intersections hold the exits and side blocks, in ExitDirection order (North, South, East, West),
/// so an exit index is the index of the intersection on that side.
/// </summary>
[RequireComponent(typeof(BlockSpawnerController))]
public class CityBlock : MonoBehaviour 
{
	const string VehicleTag = "Vehicle";

	#region block pieces

	public InterSectionController[] interSections;
	public PathChecker pathChecker;
	public SpawnPoint[] spawnPoints;
	public Transform missionAnchor;

	#endregion

	#region public variables

	public Vector3 blockSize;
	public int poolPriority;
	public bool isBaseBlock;
	public bool isMissionBlock;
	public bool hasTraversed;
	public bool hasCreatedNextBlock;

	/// <summary>
	/// Each open exit, mapped to the intersection index of the entrance of the block built on it.
	/// </summary>
	public Dictionary<ExitDirection, int> exitDirections = new Dictionary<ExitDirection, int>();
	public int entranceIndex;
	public ExitDirection entranceDirection;
	public CityBlock parentBlock;
	public List<CityBlock> childBlocks = new List<CityBlock>();
	public BaseMission blockMission;

	/// <summary>
	/// The block's path finder: on while the player is in the block, pointing at pathFinderTarget.
	/// </summary>
	public bool isPathFinderOn;
	public GameObject pathFinderTarget;

	#endregion

	private Transform lootPattern;

	public event PlayerEnteredBlock playerEnteredBlock;
	public event PlayerExitedBlock playerExitedBlock;
	public event PlayerEnteredMissionBlock playerEnteredMissionBlock;
	public event PlayerExitedMissionBlock playerExitedMissionBlock;

	void Awake()
	{
		GetComponent<BlockSpawnerController>().OnPool.AddListener(ResetBlock);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag(VehicleTag))
		{
			if(playerEnteredBlock != null)
			{
				playerEnteredBlock(this);
			}
			if(isMissionBlock && playerEnteredMissionBlock != null)
			{
				playerEnteredMissionBlock(this);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag(VehicleTag))
		{
			if(playerExitedBlock != null)
			{
				playerExitedBlock(this);
			}
			if(isMissionBlock && playerExitedMissionBlock != null)
			{
				playerExitedMissionBlock(this);
			}
		}
	}

	public void TogglePathFinder(bool isOn)
	{
		isPathFinderOn = isOn;
	}

	public void SetPathFinder(GameObject target)
	{
		pathFinderTarget = target;
	}

	public BaseMission GetEvent()
	{
		return blockMission;
	}

	public Transform GetEntranceTransform()
	{
		return interSections[entranceIndex].transform;
	}

	/// <summary>
	/// Walls the entrance off with a side block.
	/// </summary>
	public void CloseEntranceTransform()
	{
		interSections[entranceIndex].DestroyPrevious();
	}

	/// <summary>
	/// Whatever stood at the entrance goes back to the pool and an exit piece takes its place.
	/// </summary>
	public void OpenBlockEntrance()
	{
		InterSectionController entrance = interSections[entranceIndex];
		BlockFactory.ClearInterSection(entrance);
		entrance.OpenExit();
	}

	/// <summary>
	/// In an endless city, entering one of the children for the first time after this call asks
	/// CityManager to build on that child. A child is hooked at most once.
	/// </summary>
	public void AddChildListeners()
	{
		if(!CityManager.Instance.isEndless)
		{
			return;
		}

		foreach(CityBlock child in childBlocks)
		{
			child.playerEnteredBlock -= new PlayerEnteredBlock(child.BuildOnBlock);
			child.playerEnteredBlock += new PlayerEnteredBlock(child.BuildOnBlock);
		}
	}

	void BuildOnBlock(CityBlock block)
	{
		playerEnteredBlock -= new PlayerEnteredBlock(BuildOnBlock);
		CityManager.Instance.CreateChildBlocks(block);
	}

	/// <summary>
	/// The previous loot pattern, if any, goes back to its pool; a new one is placed at the block's
	/// centre and moves with the block.
	/// </summary>
	public void PlaceLootPattern()
	{
		if(lootPattern != null)
		{
			LootPatternPool.instance.PoolObject(lootPattern.gameObject);
		}

		lootPattern = LootPatternPool.instance.GetRandomUnit();
		lootPattern.parent = transform;
		lootPattern.localPosition = Vector3.zero;
		lootPattern.localRotation = Quaternion.identity;
		lootPattern.gameObject.SetActive(true);
	}

	public void ToggleItems(bool isOn)
	{
		if(lootPattern != null)
		{
			lootPattern.gameObject.SetActive(isOn);
		}
	}

	/// <summary>
	/// Queues the zombie on one of the spawn points that may spawn now, picked at random. A point
	/// that may not spawn is left out, since it would hand the zombie straight back. With none
	/// allowed, the zombie is not queued.
	/// </summary>
	public void RespawnZombie(BaseZombie zombie)
	{
		List<SpawnPoint> openPoints = new List<SpawnPoint>();
		foreach(SpawnPoint point in spawnPoints)
		{
			if(point.canSpawn)
			{
				openPoints.Add(point);
			}
		}

		if(openPoints.Count > 0)
		{
			openPoints[Random.Range(0, openPoints.Count)].PushZombie(zombie);
		}
	}

	/// <summary>
	/// Run through OnPool before the block is parked: it leaves the city, drops its listeners and
	/// gives its mission and loot pattern back to their pools.
	/// </summary>
	void ResetBlock()
	{
		playerEnteredBlock = null;
		playerExitedBlock = null;
		playerEnteredMissionBlock = null;
		playerExitedMissionBlock = null;

		parentBlock = null;
		childBlocks.Clear();
		exitDirections.Clear();
		poolPriority = 0;
		isBaseBlock = false;
		isMissionBlock = false;
		hasTraversed = false;
		hasCreatedNextBlock = false;
		isPathFinderOn = false;
		pathFinderTarget = null;

		if(blockMission != null)
		{
			MissionPool.instance.PoolObject(blockMission.gameObject);
			blockMission = null;
		}

		if(lootPattern != null)
		{
			LootPatternPool.instance.PoolObject(lootPattern.gameObject);
			lootPattern = null;
		}
	}
}
