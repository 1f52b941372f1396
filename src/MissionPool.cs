using UnityEngine;

public class MissionPool : AbstractPool<BaseMission> 
{
	public static bool hasInstance;
	public static MissionPool instance = null;
	/// <summary>
	/// The first enabled pool becomes the static instance. hasInstance then follows that pool's
	/// initialized flag, so a failed init allows a later pool to claim instance.
	/// </summary>
	protected override void OnEnabled()
	{
		if(!hasInstance)
		{
			instance = this;
			hasInstance = true;
			base.OnEnabled();
			hasInstance = initialized;
		}
		else
		{
			hasInstance = instance.initialized;
			base.OnEnabled();
		}
	}

	public override void PoolObject(GameObject g)
	{
		base.PoolObject (g);
		// Runs after the base pooling, so the mission is reset while already inactive.
		g.GetComponent<BaseMission>().ResetMissionState();
	}
}
