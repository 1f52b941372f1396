/// <summary>
/// One zombie row; GetAllZombiesByStage matches its ID against a stage's zombie IDs.
/// </summary>
public class ZombieData
{
	public ZombieData()
	{
	}

	public string ID { get; set; }
	public string Name { get; set; }
	public int Health { get; set; }
	public float Speed { get; set; }
	public int Damage { get; set; }
}
