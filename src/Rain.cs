/*
 * Drives a rain effect and an optional lightning flash. Lightning turns the lighter renderer on
 * and off for random durations as long as isLightning holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Rain : MonoBehaviour {

	public float offDurationMin;
	public float offDurationMax;

	public float onDurationMin;
	public float onDurationMax;

	public MeshRenderer lighter;

	public bool isLightning;

	public ParticleSystem wind;
	public ParticleSystem rainSheet;

	/// <summary>
	/// The loop started here ends at once unless isLightning was already true.
	/// </summary>
	void Start () 
	{
		StartCoroutine(Lightning());
	}

	public void SetTargetParent( Transform target )
	{
		transform.parent = target;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}

	public void SetRain(bool value, bool withLightning = false)
	{
		if(value)
		{
			rainSheet.Play();
			isLightning = withLightning;
			if(withLightning)
			{
				// The loop from Start or an earlier call is stopped, so only one toggles the light.
				StopAllCoroutines();
				StartCoroutine(Lightning());	
			}
			else
			{
				StopCoroutine(Lightning());
			}
		}
		else
		{
			// Clearing the flag ends a running lightning loop after its current wait.
			isLightning = false;
			rainSheet.Stop();
		}
	}

	IEnumerator Lightning()
	{
		while(isLightning)
		{
			// One flash: on for a random time in the on range, then off for a random time in the
			// off range.
			lighter.enabled = true;
			yield return Yielders.Get(Random.Range(onDurationMin, onDurationMax));
			lighter.enabled = false;
			yield return Yielders.Get(Random.Range(offDurationMin, offDurationMax));
		}
	}
}
