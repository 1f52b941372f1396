// Stand-in for the A* Pathfinding Project's AstarPath: a grid graph sized from width x depth
// nodes around a centre; Scan builds that many nodes.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public AstarData astarData = new AstarData();

	public void Scan() { astarData.gridGraph.Scan(); }
}

public class AstarData
{
	public GridGraph gridGraph = new GridGraph();
}

public class GridGraph
{
	public Vector3 center;
	public int width;
	public int depth;
	public float nodeSize = 1f;
	public Vector2 unclampedSize;
	public Vector3[] nodes = new Vector3[0];

	public void UpdateSizeFromWidthDepth() { unclampedSize = new Vector2(width * nodeSize, depth * nodeSize); }

	/// <summary>One node per cell, at the cell's centre.</summary>
	public void Scan()
	{
		nodes = new Vector3[width * depth];
		Vector3 corner = center - new Vector3(width * nodeSize, 0f, depth * nodeSize) * 0.5f;
		for (int z = 0; z < depth; z++)
		{
			for (int x = 0; x < width; x++)
			{
				nodes[z * width + x] = corner + new Vector3((x + 0.5f) * nodeSize, 0f, (z + 0.5f) * nodeSize);
			}
		}
	}
}
