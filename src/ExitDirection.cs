/// <summary>
/// The sides of a city block; each value's index is the index of CityBlock's intersection on that
/// side.
/// </summary>
public enum ExitDirection
{
	North,
	South,
	East,
	West
}
