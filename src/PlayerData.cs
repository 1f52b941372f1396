/// <summary>
/// Root of the saved player state, serialized as JSON. The constructor creates every section except
/// PlayerInfo, which stays null until it is set or loaded.
/// </summary>
public class PlayerData
{
	public PlayerData()
	{
		this.CurrencyData = new CurrencyData();
		this.CarData = new CarData();
		this.UnlockablesData = new UnlockablesData();
		this.Achievements = new Achievements();
		this.StageProgress = new StageProgress();
	}

	public PlayerInfo PlayerInfo { get; set; }
	public CurrencyData CurrencyData { get; set; }
	public CarData CarData { get; set; }
	public UnlockablesData UnlockablesData { get; set; }
	public Achievements Achievements { get; set; }
	public StageProgress StageProgress { get; set; }
}
