/// <summary>
/// Weather choices, with Clear first as the default value 0.
/// </summary>
public enum WeatherType
{
	Clear,
	Rain
}
