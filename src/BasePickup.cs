using UnityEngine;

/// <summary>
/// A mission with nothing beyond BaseMission.
/// </summary>
public class BasePickup : BaseMission 
{
}
