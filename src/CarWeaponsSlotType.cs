/// <summary>
/// The three kinds of car weapon slot: Main, Side and Wheel.
/// </summary>
public enum CarWeaponsSlotType
{
	Main,
	Side,
	Wheel
}
