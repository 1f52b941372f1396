using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void CityMapComplete(CityBlock lastBlock);
/// <summary>
/// Lays out the city as a tree of blocks grown from one base block at the origin, each child placed
/// on an exit of its parent. In endless mode it reuses the oldest block as a new child instead of
/// generating more.
/// </summary>
public class CityManager : MonoBehaviour 
{
	#region EXTERNAL REFERENCES

	public AstarPath aStar;

	#endregion


	#region private variables

	/// <summary>
	/// Overwritten to 2 in Start, so an inspector value has no effect.
	/// </summary>
	public int blockLimit = 2;
	private int blockTraversalCount = 1;
	private int totalGeneratedBlocks;
	private int _cityLength;
	private List<MissionsData> _missionList;
	private int blockPriorityOrder;
	private const float OFFSET = -2f;

	#endregion

	#region public variables

	public List<CityBlock> blockList = new List<CityBlock>();
	public CityBlock currentBlock;
	public CityBlock mainMissionBlock;
	public BaseMission currentMission;

	public bool isEndless;

	#endregion

	#region SINGLETON PATTERN

	/// <summary>
	/// Looked up with FindObjectOfType on first access and cached, so the first CityManager found
	/// in the scene wins.
	/// </summary>
	private static CityManager _instance;
	public static CityManager Instance 
	{
		get 
		{
			if(_instance == null) 
			{
				_instance = GameObject.FindObjectOfType(typeof(CityManager)) as CityManager;
			}
			return _instance;
		}
	}

	#endregion

	private void Start()
	{
		blockLimit = 2;
		// Starts at -1 so the first two traversals in endless mode only raise the count to 1;
		// recycling begins once the count reaches blockLimit.
		blockTraversalCount = -1;
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			DisableFarBlocks();
		}
	}

	#region Initiate City

	/// <summary>
	/// Initializes the city with random generations
	/// </summary>
	/// <param name="cityLength">City length.</param>
	/// <param name="missionList">Mission list.</param>
	public void InitializeCity(int cityLength, List<MissionsData> missionList)
	{
		_cityLength = cityLength;
		_missionList = missionList;

		StartBlockGeneration();
		StartCoroutine(DelayedWeatherSet(1));
		currentMission = gameObject.AddComponent<BasePickup>();
	}

	public List<MissionsData> StageMissions
	{
		get
		{
			return _missionList;
		}
	}

	/// <summary>
	/// With notCurrent, the scan starts at a random index and returns the first active block that
	/// is not the current one. If none is found from there to the end, it falls back to a plain
	/// random pick.
	/// </summary>
	public CityBlock GetRandomCityBlock(bool notCurrent = false)
	{
		if(notCurrent)
		{
			for (int i = Random.Range(0, blockList.Count); i < blockList.Count; i++) 
			{	
				if(currentBlock != blockList[i] && blockList[i].gameObject.activeSelf)
				{
					return blockList[i];
				}
			}
		}

		// The int overload of Random.Range excludes the max, so any block may be picked.
		int index = Random.Range(0, blockList.Count);
		CityBlock block = blockList[index];

		return block;
	}

	/// <summary>
	/// Starts the city building process
	/// </summary>
	void StartBlockGeneration()
	{
		//Generate first block at 0,0,0 world position
		CityBlock oldBlock = BlockFactory.Instance.GenerateBlock(Vector3.zero, 
			ExitDirection.North, 1);
		oldBlock.poolPriority = blockPriorityOrder;
		blockList.Add(oldBlock);
		oldBlock.transform.parent = transform;
		oldBlock.transform.localPosition = Vector3.zero;
		oldBlock.isBaseBlock = true;
		oldBlock.TogglePathFinder (true);
		//Call this block as the current block
		currentBlock = oldBlock;

		//Add a listener so we know when the player enters
		//a new block and we can build more off of that block
		oldBlock.playerEnteredBlock += new PlayerEnteredBlock(OnPlayerEnteredBlock);

		//Open the exits on the starting block
		StartCoroutine(OpenExits(oldBlock));
	}

	/// <summary>
	/// Fits the A* grid graph around the generated blocks, using 190 world units per block and 20
	/// nodes per block. Example: blocks from x = -190 to x = 190 give (380 / 190 + 1) * 20 = 60
	/// nodes of width.
	/// </summary>
	private void SetupAstarGrid()
	{
		// All four bounds start at 0, so the origin is always inside them.
		float minX = 0;
		float maxZ = 0;
		float maxX = 0;
		float minZ = 0;

		for(int i = 0; i < blockList.Count; i++)
		{
			GameObject block = blockList[i].gameObject;
			if(block.transform.position.x < minX)
			{
				minX = block.transform.position.x;
			}			
			if(block.transform.position.x > maxX)
			{
				maxX = block.transform.position.x;
			}
			if(block.transform.position.z > maxZ)
			{
				maxZ = block.transform.position.z;
			}
			if(block.transform.position.z < minZ)
			{
				minZ = block.transform.position.z;
			}
		}

		Vector3 center;
		// The centre is halfway between the smallest and the largest position on each axis.
		center.x = (maxX + minX) * 0.5f;
		center.y = -1;
		center.z = (minZ + maxZ) * 0.5f;
		aStar.astarData.gridGraph.center = center;

		maxX -= minX;
		maxX /= 190;
		maxX++;

		aStar.astarData.gridGraph.width = (int)(maxX * 20);

		// The difference is negative here, so Abs makes it a positive block count.
		maxZ = minZ - maxZ;
		maxZ /= 190;
		maxZ = Mathf.Abs(maxZ);
		maxZ++;

		aStar.astarData.gridGraph.depth = (int)(maxZ * 20);

		aStar.astarData.gridGraph.UpdateSizeFromWidthDepth();
	}

	/// <summary>
	/// Called recursively to generate the children blocks until the build limit is reached
	/// </summary>
	/// <param name="oldBlock">Old block.</param>
	public void CreateChildBlocks(CityBlock oldBlock)
	{

		//if the total number of generated blocks is less than the
		//desired city block length, generate a child off the current block.

		if(totalGeneratedBlocks >= _cityLength)
		{
			//when I generate the city based on the size specified, I'm done generating
			//so Ill just run this code and leave the function

			if(!isEndless)
			{
				// Only a finished fixed-length city gets a scanned grid and a mission direction.
				// The grid has to be sized before Scan, because Scan builds nodes from the current
				// width and depth.
				SetupAstarGrid();
				aStar.Scan();
				GameManager.Instance.GetMissionDirectionAstar();
				System.GC.Collect();
			}

			oldBlock.AddChildListeners();
			if(LoadingScreen.Instance != null)
			{
				LoadingScreen.Instance.ItemLoaded("Citymanager");
			}
		}
		else
		{
			//check the exit points on the previous block and for each exit point, build another block on it.

			foreach (KeyValuePair<ExitDirection, int> pair in oldBlock.exitDirections) 
			{
				// Stops once the length is reached, so a block with several exits does not overshoot it.
				if(totalGeneratedBlocks >= _cityLength)
				{
					break;
				}

				//Get the position of where we'll generate the next block depending on the exit
				Vector3 position =  GetPathPosition(oldBlock.blockSize, oldBlock.transform.localPosition, pair.Key);

				// blockArray 0 is passed only for the block that completes a fixed-length city;
				// every other block gets 1.
				int blockArray = 1;

				// The count goes up before the mission check, so MissionLocation is 1-based. The
				// first child is block 1, and the base block is never checked.
				totalGeneratedBlocks++;

				if(totalGeneratedBlocks == _cityLength && !isEndless)
				{
					blockArray = 0;
				}

				//Generate a new block for that exit
				CityBlock newBlock = BlockFactory.Instance.GenerateBlock(position, pair.Key,
					blockArray);

				newBlock.name = "block_" + blockList.Count;
				blockPriorityOrder++;
				newBlock.entranceIndex = pair.Value;

				newBlock.poolPriority = blockPriorityOrder;
				//Set the parent of this block to be a child of the CityManager
				newBlock.transform.parent = transform;
				//Set this transform up with the old block so we reference it later
				newBlock.parentBlock = oldBlock;
				//Set the new blocks position
				newBlock.transform.localPosition = position;

				// Missions are placed before listeners are wired, so the mission enter and exit
				// handlers are attached ahead of playerEnteredBlock.
				MissionPlacement(totalGeneratedBlocks, newBlock);

				//Now that it's generated, open the entrance for it
				newBlock.OpenBlockEntrance();

				//Add a listener so we know when the player enters
				//a new block and we can build more off of that block
				newBlock.playerEnteredBlock += new PlayerEnteredBlock(OnPlayerEnteredBlock);


				//add it to the old blocks child list
				oldBlock.childBlocks.Add (newBlock);

				blockList.Add (newBlock);

				//Open the exits on the new blocks so we can keep building
				StartCoroutine(OpenExits(newBlock));
			}


			//Now all the new blocks are built and hooked up correctly.
			//The previous block that we built on will have a list of all of its children
			//we need to add a listener to each one so we know when the player enters a new block
			//and we start adding their exits again

			oldBlock.AddChildListeners();

		}
	}

	/// <summary>
	/// Reattaches an existing block as the child of oldBlock instead of generating a new one, on
	/// oldBlock's first exit; its other exits stay open.
	/// </summary>
	private void AddBlockAsChild(CityBlock childBlock, CityBlock oldBlock)
	{
		foreach (KeyValuePair<ExitDirection, int> pair in oldBlock.exitDirections) 
		{
			//Get the position of where we'll generate the next block depending on the exit
			Vector3 position =  GetPathPosition(oldBlock.blockSize, oldBlock.transform.localPosition, pair.Key);

			totalGeneratedBlocks++;

			childBlock.entranceDirection = BlockFactory.Instance.GetOppositeDirection(pair.Key);

			childBlock.name = "block_" + totalGeneratedBlocks;
			blockPriorityOrder++;
			childBlock.entranceIndex = pair.Value;

			childBlock.poolPriority = blockPriorityOrder;
			//Set the parent of this block to be a child of the CityManager
			childBlock.transform.parent = transform;
			//Set this transform up with the old block so we reference it later
			childBlock.parentBlock = oldBlock;
			//Set the new blocks position
			childBlock.transform.localPosition = position;

			//Now that it's generated, open the entrance for it
			childBlock.OpenBlockEntrance();

			//Add a listener so we know when the player enters
			//a new block and we can build more off of that block
			childBlock.playerEnteredBlock += new PlayerEnteredBlock(OnPlayerEnteredBlock);
			childBlock.hasTraversed = false;

			childBlock.PlaceLootPattern();
			//add it to the old blocks child list
			oldBlock.childBlocks.Add (childBlock);

			//Open the exits on the new blocks so we can keep building
			StartCoroutine(OpenExits(childBlock));
			break;
		}
	}

	/// <summary>
	/// Every mission whose MissionLocation equals blockIndex is attached, so duplicate locations
	/// attach several events to one block.
	/// </summary>
	private void MissionPlacement(int blockIndex, CityBlock checkingBlock)
	{
		foreach(MissionsData mission in _missionList)
		{
			if(mission.MissionLocation == blockIndex)
			{
				GameEventManager.Instance.ChooseEvent(checkingBlock, mission);
				checkingBlock.isMissionBlock = true;
				checkingBlock.playerEnteredMissionBlock += new PlayerEnteredMissionBlock(PlayerAtMissionBlock);
				checkingBlock.playerExitedMissionBlock += new PlayerExitedMissionBlock(PlayerLeaveMissionBlock);
			}
		}
	}

	void PlayerAtMissionBlock(CityBlock block)
	{
		block.blockMission.OnPlayerAtMissionArea();
	}

	void PlayerLeaveMissionBlock(CityBlock block)
	{
		block.blockMission.OnPlayerLeftMissionArea();
	}
	#endregion

	//We purposely delay this function to ensure the blocks have a chance to initialize
	IEnumerator OpenExits(CityBlock oldBlock)
	{
		yield return Yielders.EndOfFrame;

		BlockFactory.Instance.OpenExitPaths(oldBlock);
		oldBlock.hasCreatedNextBlock = true;
		yield return null;
	}


	/// <summary>
	/// Keeps active only the current block, its parent and its direct children, and hides every
	/// other block along with its items.
	/// </summary>
	void DisableFarBlocks()
	{
		for (int i = 0; i < blockList.Count; i++) 
		{
			CityBlock tempBlock = blockList[i];

			if(tempBlock == currentBlock)
			{
				tempBlock.gameObject.SetActive(true);
			}
			else if(tempBlock == currentBlock.parentBlock)
			{
				tempBlock.gameObject.SetActive(true);
			}
			else if(CheckIfChildBlock(tempBlock))
			{
				tempBlock.gameObject.SetActive(true);
			}
			else
			{
				tempBlock.gameObject.SetActive(false);
				tempBlock.ToggleItems(false);
			}

		}
	}

	/// <summary>
	/// Sorting ascending by poolPriority puts the least recently used block first and the newest
	/// last. Once enough new blocks have been traversed, the oldest block is unhooked and moved
	/// onto the newest block.
	/// </summary>
	void CheckBlockLimit()
	{
		blockList.Sort((x,y) => x.poolPriority.CompareTo(y.poolPriority));

		if(blockTraversalCount >= blockLimit)
		{
			CityBlock fBlock = blockList[0];
			// nBlock is read before MoveBlockToLeastPoolPriority raises fBlock's priority. The
			// list is not sorted again, so nBlock is still the newest block from before.
			CityBlock nBlock = blockList[blockList.Count-1];
			MoveBlockToLeastPoolPriority(fBlock);
			fBlock.playerEnteredBlock -= new PlayerEnteredBlock(OnPlayerEnteredBlock);
			fBlock.playerExitedBlock -= new PlayerExitedBlock(OnExitBlock);
			fBlock.playerExitedBlock -= new PlayerExitedBlock(MoveBlockToLeastPoolPriority);
			// A leaf has no child entrance to close.
			if(fBlock.childBlocks.Count > 0)
			{
				fBlock.childBlocks[0].CloseEntranceTransform();
			}
			// It leaves its children and its old parent behind.
			fBlock.childBlocks.Clear();
			if(fBlock.parentBlock != null)
			{
				fBlock.parentBlock.childBlocks.Remove(fBlock);
			}
			AddBlockAsChild(fBlock, nBlock);
		}
	}

	private bool CheckIfChildBlock(CityBlock checkingBlock)
	{
		for (int i = 0; i < currentBlock.childBlocks.Count; i++) 
		{
			if(currentBlock.childBlocks[i] == checkingBlock)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// When the character enters the new block, this fires off a message to the city manager to add those listeners.
	/// </summary>
	/// <param name="oldBlock">Old block.</param>
	private void OnPlayerEnteredBlock(CityBlock oldBlock)
	{
		EnemyManager.Instance.currentCityBlock = oldBlock;
		if(isEndless)
		{
			// Refreshing the entered block's priority keeps it at the back of the sort order, so
			// it is not chosen for recycling. It is done before the block becomes current, which
			// the refresh skips.
			MoveBlockToLeastPoolPriority(oldBlock);
		}
		currentBlock = oldBlock;
		oldBlock.TogglePathFinder (true);

		if(isEndless)
		{
			if(!oldBlock.hasTraversed)
			{
				oldBlock.hasTraversed = true;
				blockTraversalCount++;
				CheckBlockLimit();
			}
		}
		// The enter handler is swapped for the exit handler, and OnExitBlock swaps them back. This
		// keeps each block firing only one enter per visit.
		oldBlock.playerEnteredBlock -= new PlayerEnteredBlock(OnPlayerEnteredBlock);
		oldBlock.playerExitedBlock += new PlayerExitedBlock(OnExitBlock);
	}

	/// <summary>
	/// Toggles off previous pathfinder
	/// </summary>
	/// <param name="block">Block.</param>
	private void OnExitBlock(CityBlock block)
	{
		block.TogglePathFinder (false);
		block.playerEnteredBlock += new PlayerEnteredBlock(OnPlayerEnteredBlock);
		block.playerExitedBlock -= new PlayerExitedBlock(OnExitBlock);
	}

	/// <summary>
	/// Walks up the parent chain from the mission block. If the player is in the target block, it
	/// points at the mission event or the set target. If the player is in the parent, it points at
	/// the child's entrance. Otherwise it recurses toward the root.
	/// </summary>
	public void GetPathToMainMissionBlock(CityBlock block)
	{
		if(block != null)
		{
			if(block.parentBlock != null)
			{
				Transform parentEntrance = block.GetEntranceTransform();
				if(currentBlock == block)
				{
					if(!isOnMission)
					{
						currentBlock.SetPathFinder(mainMissionBlock.GetEvent().gameObject);
					}
					else
					{
						currentBlock.SetPathFinder(target);
					}
				}
				else if(currentBlock == block.parentBlock)
				{
					currentBlock.SetPathFinder(parentEntrance.gameObject);
				}
				else
				{
					GetPathToMainMissionBlock(block.parentBlock);
				}
			}
			else
			{
				// At the root, when the player is not in the base block, the path points to the
				// current block's entrance, which leads back toward the parent chain.
				if(currentBlock != Instance.blockList[0])
				{
					currentBlock.SetPathFinder(currentBlock.GetEntranceTransform().gameObject);
				}
				else if(currentBlock == block)
				{
					currentBlock.SetPathFinder(mainMissionBlock.GetEvent().gameObject);
				}
			}
		}
	}

	bool isOnMission;
	GameObject target = null;

	public void SetPath(CityBlock cBlock, GameObject target)
	{
		isOnMission = true;
		this.target = target;
		GetPathToMainMissionBlock(cBlock);
	}

	/// <summary>
	/// Gives the block the next highest priority so it is last to be recycled. The current block is
	/// skipped, so its priority stays as it is.
	/// </summary>
	private void MoveBlockToLeastPoolPriority(CityBlock block)
	{
		if(block == currentBlock)
		{
			return;
		}
		blockPriorityOrder++;
		block.poolPriority = blockPriorityOrder;
		block.name = "block_" + block.poolPriority;
	}

	/// <summary>
	/// Returns what position the next block will appear.  Will need to adjust the offset so
	/// there isn't a snug fit between blocks
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="blockSize">Block size.</param>
	/// <param name="blockPosition">Block position.</param>
	/// <param name="direction">Direction.</param>
	Vector3 GetPathPosition(Vector3 blockSize, Vector3 blockPosition, ExitDirection direction)
	{
		//pathways of 2 units
		Vector3 newPosition = blockPosition;

		//+Z = North
		//-Z = South
		//+X = East
		//-X = West

		switch(direction)
		{
		case ExitDirection.North:
			newPosition.z += blockSize.z + OFFSET;
			break;
		case ExitDirection.South:
			newPosition.z -= blockSize.z + OFFSET;
			break;
		case ExitDirection.East:
			newPosition.x += blockSize.x + OFFSET;
			break;
		case ExitDirection.West:
			// West uses blockSize.z, not x, so it only matches East for square blocks.
			newPosition.x -= blockSize.z + OFFSET;
			break;
		default:
			Debug.LogWarning("No direction! Might cause overlapping blocks.");
			break;
		}

		return newPosition;
	}

	IEnumerator DelayedWeatherSet(float delay)
	{
		yield return Yielders.Get(delay);
		int randomWeatherIndex = Random.Range(0,2);
		if((WeatherType)randomWeatherIndex == WeatherType.Rain)
		{
			((Rain)FindObjectOfType(typeof(Rain))).SetRain(true);
		}
	}
}
