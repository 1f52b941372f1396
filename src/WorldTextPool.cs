/*
 * TextMesh pool that WorldUI takes floating numbers from and returns them to.
 */
using UnityEngine;

public class WorldTextPool : AbstractPool<TextMesh>
{
	public static WorldTextPool instance = null;

	protected override void OnEnabled()
	{
		instance = this;
		base.OnEnabled();
	}
}
