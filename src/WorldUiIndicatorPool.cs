/*
 * Transform pool for world UI indicators, registered as instance when enabled.
 */
using UnityEngine;

public class WorldUiIndicatorPool : AbstractPool<Transform>
{
	public static WorldUiIndicatorPool instance = null;

	protected override void OnEnabled()
	{
		instance = this;
		base.OnEnabled();
	}
}
