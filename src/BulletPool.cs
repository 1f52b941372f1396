/*
 * A Transform pool that sets the static instance to itself when enabled, before the base setup
 * runs.
 */
using UnityEngine;

public class BulletPool : AbstractPool<Transform>
{
	public static BulletPool instance = null;

	protected override void OnEnabled()
	{
		instance = this;
		base.OnEnabled();
	}
}
