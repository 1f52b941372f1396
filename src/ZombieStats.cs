/// <summary>
/// A zombie kind's entry in StageData.Zombies; nothing reads its stats yet.
/// </summary>
public class ZombieStats
{
	public ZombieStats()
	{
	}
}
