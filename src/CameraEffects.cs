using UnityEngine;
using System.Collections;

/// <summary>
/// Effects on the main camera. The shake moves the camera around its local position, so it rides
/// on whatever rig the camera is parented to.
/// </summary>
public class CameraEffects : MonoBehaviour
{
	/// <summary>
	/// The largest offset on each axis when ShakeCamera is given a zero amount.
	/// </summary>
	private const float DEFAULT_SHAKE_MAGNITUDE = 0.5f;

	public Transform target;

	private static CameraEffects _instance;
	public static CameraEffects GetInstance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(CameraEffects)) as CameraEffects;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Each frame for duration seconds the camera sits at a random offset of up to amount on each
	/// axis from its place; then it is put back.
	/// </summary>
	public void ShakeCamera(float duration, Vector3 amount)
	{
		if(amount == Vector3.zero)
		{
			amount = Vector3.one * DEFAULT_SHAKE_MAGNITUDE;
		}
		StartCoroutine(ShakeIEnum(duration, amount));
	}

	IEnumerator ShakeIEnum(float duration, Vector3 amount)
	{
		Vector3 origin = transform.localPosition;
		float t = 0f;

		while(t < duration)
		{
			t += Time.deltaTime;
			transform.localPosition = origin + new Vector3(
				Random.Range(-amount.x, amount.x),
				Random.Range(-amount.y, amount.y),
				Random.Range(-amount.z, amount.z));
			yield return null;
		}

		transform.localPosition = origin;
	}
}
