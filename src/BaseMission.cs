using UnityEngine;

/// <summary>
/// A mission placed in a block. While the player is in the mission block, its objective (the
/// mission's Description lines) shows in the notification bar.
/// </summary>
public class BaseMission : MonoBehaviour 
{
	public MissionsData missionData;

	public void ResetMissionState()
	{
		missionData = null;
	}

	public void OnPlayerAtMissionArea()
	{
		OnScreenManager.instance.SetNotificationBar(string.Join(" ", missionData.Description), true);
	}

	public void OnPlayerLeftMissionArea()
	{
		OnScreenManager.instance.SetNotificationBar(string.Join(" ", missionData.Description), false);
	}
}
