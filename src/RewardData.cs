/// <summary>
/// Describes one reward by its name, unlockable type, sprite name and new flag.
/// </summary>
public class RewardData
{
	public RewardData()
	{
	}
	public string Name { get; set; }
	public UnlockablesType UnlockablesType { get; set; }
	public string SpriteName { get; set; }
	public bool isNew { get; set; }
}
