/*
 * Makes this object copy another transform's world position and rotation once per frame for up to
 * ten seconds of game time, stopping early if that transform is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CopyTransform : MonoBehaviour {

	Transform transform;
	private const float timeLimit = 10f;


	void Awake()
	{
		this.transform = this.GetComponent<Transform>();
	}

	public void FollowTransform(Transform parent)
	{
		this.StartCoroutine(this.FollowCoroutine(parent));
	}

	IEnumerator FollowCoroutine(Transform parent)
	{
		float t = 0f;
		while(t < timeLimit)
		{
			if(parent == null) yield break;
			this.transform.position = parent.position;
			this.transform.rotation = parent.rotation;
			t += Time.deltaTime;

			yield return Yielders.EndOfFrame;
		}
	}
}
