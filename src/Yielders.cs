using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared yield instructions, so coroutines do not allocate a new one on every wait.
/// </summary>
public static class Yielders
{
	public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
	static Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

	public static WaitForSeconds Get(float seconds)
	{
		WaitForSeconds wait;
		if (!waits.TryGetValue(seconds, out wait))
		{
			wait = new WaitForSeconds(seconds);
			waits.Add(seconds, wait);
		}
		return wait;
	}
}
