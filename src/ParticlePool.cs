/*
 * Particle system pool that registers itself as the static instance when enabled.
 */
using UnityEngine;

public class ParticlePool : AbstractPool<ParticleSystem>
{
	public static ParticlePool instance = null;

	protected override void OnEnabled()
	{
		instance = this;
		base.OnEnabled();
	}
}
