/*
 * Moves and turns the main camera to a stored pose when this object is clicked, and also at Start
 * when activateOnStart is set.
 */
using UnityEngine;

public class CameraSelector : MonoBehaviour
{
	public Vector3 cameraPosition;

	public Vector3 cameraRotation;


	public bool activateOnStart;

	void Start ()
	{ 
		if (activateOnStart) {
			Camera.main.transform.rotation = Quaternion.Euler (cameraRotation);
			Camera.main.transform.position = cameraPosition;
		}

	}

	void OnMouseDown ()
	{
		Camera.main.transform.rotation = Quaternion.Euler (cameraRotation);
		Camera.main.transform.position = cameraPosition;
	}
}
