/// <summary>
/// Holds the player's name, score and rank name within the saved player data.
/// </summary>
public class PlayerInfo
{
	public PlayerInfo()
	{
	}

	public string PlayerName { get; set; }
	public int Score { get; set; }
	public string RankName { get; set; }
}
