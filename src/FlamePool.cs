/*
 * A pool of ParticleSystems that adds nothing to AbstractPool's own behaviour.
 */
using UnityEngine;

public class FlamePool : AbstractPool<ParticleSystem>
{
}
