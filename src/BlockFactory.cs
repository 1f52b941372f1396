using UnityEngine;
using System.Collections.Generic;
using CityObjects;

/// <summary>
/// Takes the city's blocks and pieces from CityObjectsPool, and opens a block's exits on the sides
/// its PathChecker finds free.
/// </summary>
public class BlockFactory : MonoBehaviour 
{
	/// <summary>
	/// Blocks generated with blockArray 0: they get no exits beyond their entrance.
	/// </summary>
	private List<CityBlock> deadEndBlocks = new List<CityBlock>();

	#region SINGLETON PATTERN

	private static BlockFactory _instance;
	public static BlockFactory Instance 
	{
		get 
		{
			if(_instance == null) 
			{
				_instance = GameObject.FindObjectOfType(typeof(BlockFactory)) as BlockFactory;
			}
			return _instance;
		}
	}

	#endregion

	/// <summary>
	/// Places a center block at pos with its entrance on the side facing back along dir, towards
	/// the block it is built from. blockArray 0 builds the dead end that completes a fixed-length
	/// city.
	/// </summary>
	public CityBlock GenerateBlock(Vector3 pos, ExitDirection dir, int blockArray)
	{
		GameObject blockObject = CityObjectsPool.instance.GetObjectType(ObjectType.CenterBlock);
		blockObject.transform.position = pos;

		CityBlock block = blockObject.GetComponent<CityBlock>();
		block.entranceDirection = GetOppositeDirection(dir);
		block.entranceIndex = (int)block.entranceDirection;

		if(blockArray == 0)
		{
			deadEndBlocks.Add(block);
		}

		return block;
	}

	public ExitDirection GetOppositeDirection(ExitDirection direction)
	{
		switch(direction)
		{
		case ExitDirection.North:
			return ExitDirection.South;
		case ExitDirection.South:
			return ExitDirection.North;
		case ExitDirection.East:
			return ExitDirection.West;
		default:
			return ExitDirection.East;
		}
	}

	/// <summary>
	/// Asks the block's PathChecker which sides are taken; the answer comes on its next FixedUpdate.
	/// </summary>
	public void OpenExitPaths(CityBlock block)
	{
		PathChecker checker = block.pathChecker;
		checker.calculatingBlock = block;
		checker.pathHasBeenChecked -= new PathHasBeenChecked(OnPathChecked);
		checker.pathHasBeenChecked += new PathHasBeenChecked(OnPathChecked);
		checker.CheckPathAvailability();
	}

	/// <summary>
	/// Every side but the entrance is rebuilt: an exit where the side is free, a side block where it
	/// is taken or the block is a dead end. The base block has no parent, so no entrance.
	/// </summary>
	void OnPathChecked(List<ExitDirection> closedBlocks, CityBlock calculatingBlock, PathChecker checker)
	{
		checker.pathHasBeenChecked -= new PathHasBeenChecked(OnPathChecked);

		bool isDeadEnd = deadEndBlocks.Contains(calculatingBlock);
		calculatingBlock.exitDirections.Clear();

		for(int i = 0; i < calculatingBlock.interSections.Length; i++)
		{
			ExitDirection direction = (ExitDirection)i;
			if(calculatingBlock.parentBlock != null && direction == calculatingBlock.entranceDirection)
			{
				continue;
			}

			InterSectionController interSection = calculatingBlock.interSections[i];
			ClearInterSection(interSection);

			if(!isDeadEnd && !closedBlocks.Contains(direction))
			{
				interSection.OpenExit();
				calculatingBlock.exitDirections.Add(direction, (int)GetOppositeDirection(direction));
			}
			else
			{
				interSection.PutRemainingBlocks();
			}
		}

		checker.ResetChecker();
		CityManager.Instance.CreateChildBlocks(calculatingBlock);
	}

	public GameObject CreateExit()
	{
		return CityObjectsPool.instance.GetObjectType(ObjectType.Exit);
	}

	public GameObject CreateSideBlock()
	{
		return CityObjectsPool.instance.GetObjectType(ObjectType.SideBlock);
	}

	/// <summary>
	/// Gives an intersection's exit and side block back to the pool and leaves it empty, ready for
	/// OpenExit or PutRemainingBlocks.
	/// </summary>
	internal static void ClearInterSection(InterSectionController interSection)
	{
		CityObjectsPool.instance.PoolObject(interSection.exit, ObjectType.Exit);
		CityObjectsPool.instance.PoolObject(interSection.prefab, ObjectType.SideBlock);
		interSection.Reset();
	}
}
