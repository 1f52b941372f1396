/// <summary>
/// The three car stats that VehiclesUpgradeData also stores per car.
/// </summary>
public enum VehicleAttributes
{
	Speed,
	Health,
	Defense
}
