using UnityEngine;

/// <summary>
/// Puts the stage's missions into the city: each one a mission object from MissionPool, chosen by
/// its MissionType.
/// </summary>
public class GameEventManager : MonoBehaviour 
{
	#region SINGLETON PATTERN

	private static GameEventManager _instance;
	public static GameEventManager Instance 
	{
		get 
		{
			if(_instance == null) 
			{
				_instance = GameObject.FindObjectOfType(typeof(GameEventManager)) as GameEventManager;
			}
			return _instance;
		}
	}

	#endregion

	/// <summary>
	/// The mission object sits at the block's mission anchor and moves with the block; the block
	/// becomes the main mission block.
	/// </summary>
	public void ChooseEvent(CityBlock block, MissionsData mission)
	{
		BaseMission blockEvent = MissionPool.instance.GetUnit(mission.MissionType);
		blockEvent.missionData = mission;
		blockEvent.transform.parent = block.missionAnchor;
		blockEvent.transform.localPosition = Vector3.zero;
		blockEvent.transform.localRotation = Quaternion.identity;
		blockEvent.gameObject.SetActive(true);

		block.blockMission = blockEvent;
		CityManager.Instance.mainMissionBlock = block;
	}
}
