/*
 * Probes for neighbouring city blocks around a block. CheckPathAvailability sets a flag, and on
 * the next physics step FixedUpdate tests a 10-unit sphere at each of the four probe positions. It
 * adds the direction of each occupied one to closedBlocks, raises pathHasBeenChecked with that
 * list, and clears the flag. Results add up across checks until ResetChecker empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void PathHasBeenChecked(List<ExitDirection> closedBlocks, CityBlock calculatingBlock,
	PathChecker checker);	
public class PathChecker : MonoBehaviour 
{	
	[SerializeField] PathCollider northCollider;
	[SerializeField] PathCollider southCollider;
	[SerializeField] PathCollider westCollider;
	[SerializeField] PathCollider eastCollider;

	List<PathCollider> colliderGroup = new List<PathCollider>();
	List<ExitDirection> closedBlocks = new List<ExitDirection>();

	[HideInInspector]
	public CityBlock calculatingBlock;

	[HideInInspector]
	public bool isCalculating;
	/// <summary>
	/// Only colliders on layer 12 (CityBlock) close a side, so the probes' own colliders do not.
	/// </summary>
	int layermask = 1 << 12;

	public event PathHasBeenChecked pathHasBeenChecked;

	// Use this for initialization
	void Start () 
	{
		colliderGroup.Add(northCollider);
		colliderGroup.Add (southCollider);
		colliderGroup.Add (westCollider);
		colliderGroup.Add (eastCollider);

		foreach (PathCollider collider in colliderGroup)
		{
			collider.onBlockDetected += new OnBLockDetected(BlockDetected);
		}
	}
	
	/// <summary>
	/// One request is answered in a single physics step, then isCalculating is cleared.
	/// </summary>
	void FixedUpdate () 
	{
		if(isCalculating)
		{
			foreach(PathCollider c in colliderGroup)
			{
				if(Physics.CheckSphere(c.transform.position, 10f, layermask))
				{
					closedBlocks.Add (c.checkerDirection);
				}
			}
			if(pathHasBeenChecked != null)
			{
				// Handlers get the checker's own list, which changes on later checks unless it is
				// copied.
				pathHasBeenChecked(closedBlocks, calculatingBlock, this);
			}
			isCalculating = false;
		}
	}

	public void CheckPathAvailability()
	{
		isCalculating = true;
	}

	/// <summary>
	/// Call before a new check, or directions from earlier checks stay in the list.
	/// </summary>
	public void ResetChecker()
	{
		closedBlocks.Clear ();
	}

	public void AdjustPathCheckerSize()
	{
	}

	void ToggleColliders(bool isEnabled)
	{
		foreach(PathCollider c in colliderGroup)
		{
			c.enabled = isEnabled;
		}
	}

	void BlockDetected(ExitDirection direction)
	{
	}

	void OnDrawGizmos()
	{
		// The object named PathChecker_1 draws its north probe red and the others blue. Every
		// other checker draws north green and the rest yellow.
		if(this.name == "PathChecker_1")
		{
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(northCollider.transform.position, 5f);
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(southCollider.transform.position, 5f);
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(westCollider.transform.position, 5f);
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(eastCollider.transform.position, 5f);
		}
		else
		{
			Gizmos.color = Color.green;
			Gizmos.DrawSphere(northCollider.transform.position, 5f);
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(southCollider.transform.position, 5f);
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(westCollider.transform.position, 5f);
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere(eastCollider.transform.position, 5f);
		}	
	}
}
