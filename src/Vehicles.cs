using System.Collections.Generic;

/// <summary>
/// Car stats parsed from the vehicle CSV; CarDatas is filled by the parser.
/// </summary>
public class Vehicles
{
	public Vehicles()
	{
	}

	public List<CarStats> CarDatas { get; set; }

	/// <summary>
	/// Returns null when no car has that name.
	/// </summary>
	public CarStats GetVehicle(string carName)
	{
		return CarDatas.Find(x => x.CarName == carName);
	}
}
