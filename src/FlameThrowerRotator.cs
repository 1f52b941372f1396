/*
 * Turns this object each frame by an input axis, accumulating a frame-rate independent angle
 * clamped to -90..90 degrees.
 */
using UnityEngine;

public class FlameThrowerRotator : MonoBehaviour {
	public Vector3 direction;
	private float rot = 0;
	public float rotationSpeed = 400;
	public string axisT = "Mouse X";
	
	// Update is called once per frame
	void Update () {
		rot = Mathf.Clamp(rot + Input.GetAxis(axisT) * Time.deltaTime * rotationSpeed, -90,90);
		transform.localRotation = Quaternion.Euler(rot * direction);
	}
}
