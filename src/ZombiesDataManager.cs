using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Zombies parsed from the zombie CSV; ZombieList is filled by the parser.
/// </summary>
public class ZombiesDataManager
{
	public ZombiesDataManager()
	{
	}

	public List<ZombieData> ZombieList { get; set; }

	/// <summary>
	/// Keeps table order, not the order of zombieIDs; IDs with no matching zombie are skipped.
	/// </summary>
	public List<ZombieData> GetAllZombiesByStage(List<string> zombieIDs)
	{
		return ZombieList.Where(x => zombieIDs.Contains(x.ID)).ToList();
	}
}
