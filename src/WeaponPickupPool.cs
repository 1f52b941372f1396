/*
 * Transform pool for weapon pickups, registered as instance when enabled.
 */
using UnityEngine;

public class WeaponPickupPool : AbstractPool<Transform>
{
	public static WeaponPickupPool instance = null;

	protected override void OnEnabled()
	{
		instance = this;
		base.OnEnabled();
	}
}
