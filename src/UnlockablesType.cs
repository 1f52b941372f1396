/// <summary>
/// Kinds of unlockables; Rewards.IterateList marks new rewards one type at a time.
/// </summary>
public enum UnlockablesType
{
	Cars,
	Weapons,
	SideWeapons,
	Weather,
	Zombies
}
