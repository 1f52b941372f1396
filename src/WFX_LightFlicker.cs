/*
 * Toggles the light on or off every time seconds; since each wait lasts at least one frame, a zero
 * time toggles every frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Light))]
public class WFX_LightFlicker : MonoBehaviour {

	public float time = 0.05f;
	private float timer;

	void Start () {
		timer = time;
		StartCoroutine("Flicker");
	}
	
	IEnumerator Flicker() {
		while(true)
		{
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;	
			do {
				timer -= Time.deltaTime;
				yield return null;
			} while(timer > 0);
			timer = time;
		}
	}
}
