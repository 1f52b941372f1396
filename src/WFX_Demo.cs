/*
 * Spawns a copy of the particle example picked by exampleIndex.
 */
using UnityEngine;

public class WFX_Demo : MonoBehaviour
{
	public GameObject[] ParticleExamples;
	public int exampleIndex;

	public GameObject spawnParticle()
	{
		return Instantiate(ParticleExamples[exampleIndex]);
	}
}
