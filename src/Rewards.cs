using System.Collections.Generic;

/// <summary>
/// Every reward the gift can give, parsed from the reward CSV; RewardList is filled by the parser.
/// </summary>
public class Rewards
{
	public Rewards()
	{
	}

	public List<RewardData> RewardList { get; set; }

	/// <summary>
	/// Marks each reward of that type as new when its name is not in the player's unlocked names.
	/// </summary>
	public void IterateList(List<string> names, UnlockablesType type)
	{
		foreach (RewardData rData in RewardList)
		{
			if (rData.UnlockablesType == type)
			{
				rData.isNew = !names.Contains(rData.Name);
			}
		}
	}
}
