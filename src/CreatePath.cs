/*
 * On start, moves each target onto the matching original's position and hides that original; null
 * targets leave their original untouched.
 */
using UnityEngine;

public class CreatePath : MonoBehaviour 
{

	public GameObject[] original;
	public GameObject[] target;
	// Use this for initialization
	void Start () 
	{

		for (int i = 0; i < original.Length; i++) 
		{
			if(target[i] == null) continue;

			target [i].transform.position = original [i].transform.position;
			original [i].SetActive (false);
		}
	}
	
	void Update () {
	
	}
}
