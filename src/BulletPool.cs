using UnityEngine;

public class BulletPool : AbstractPool<Transform>
{
	public static bool hasInstance;
	public static BulletPool instance = null;
	/// <summary>
	/// The first enabled pool becomes the static instance, as in MissionPool.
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
			hasInstance = initialized;
			base.OnEnabled();
		}
	}
}
