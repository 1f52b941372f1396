/// <summary>
/// Holds the player's chosen car and its fitted weapons, wheel and colour, each stored as a string.
/// </summary>
public class CarData
{
	public CarData()
	{
	}

	public string CarName { get; set; }
	public string CurrentPrimaryWeapon { get; set; }
	public string CurrentSideWeapon { get; set; }
	public string CurrentWheel { get; set; }
	public string CarColor { get; set; }
}
