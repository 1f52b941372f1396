/// <summary>
/// Holds the player's coin and diamond balances, which achievement rewards add to.
/// </summary>
public class CurrencyData
{
	public CurrencyData()
	{
	}

	public int Coins { get; set; }
	public int Diamonds { get; set; }
}
