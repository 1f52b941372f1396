/*
 * The Transform pool that CityBlock draws loot patterns from; it sets the static instance when
 * enabled.
 */
using UnityEngine;

public class LootPatternPool : AbstractPool<Transform>
{
	public static LootPatternPool instance = null;

	protected override void OnEnabled()
	{
		instance = this;
		base.OnEnabled();
	}
}
