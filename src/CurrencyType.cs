/// <summary>
/// The two kinds of currency, Coins and Diamonds.
/// </summary>
public enum CurrencyType
{
	Coins,
	Diamonds
}
