using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps a block's pieces, found once when the pool spawns it, and puts them back to their
/// starting state through OnPool before the block is parked.
/// </summary>
public class BlockSpawnerController : MonoBehaviour 
{
	public UnityEvent OnPool = new UnityEvent();

	private InterSectionController[] interSections;
	private SpawnPoint[] spawnPoints;
	private PathChecker pathChecker;

	public void GetBlockElements()
	{
		interSections = GetComponentsInChildren<InterSectionController>(true);
		spawnPoints = GetComponentsInChildren<SpawnPoint>(true);
		pathChecker = GetComponentInChildren<PathChecker>(true);

		OnPool.AddListener(ResetElements);
	}

	/// <summary>
	/// Exits and side blocks go back to the pool, the spawn points may spawn again and the path
	/// checker forgets its last check.
	/// </summary>
	void ResetElements()
	{
		foreach(InterSectionController interSection in interSections)
		{
			BlockFactory.ClearInterSection(interSection);
		}

		foreach(SpawnPoint spawnPoint in spawnPoints)
		{
			spawnPoint.ToggleSpawning(true, false);
		}

		pathChecker.isCalculating = false;
		pathChecker.ResetChecker();
	}
}
