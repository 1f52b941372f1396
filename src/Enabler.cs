using UnityEngine;

/// <summary>
/// Shows or hides every child renderer found at Start; renderers added later are not affected.
/// </summary>
public class Enabler : MonoBehaviour
{
	public bool value = true;
	public bool isDirty = false;
	private Renderer[] renderers;
	
	// Use this for initialization
	void Start ()
	{
		renderers = GetComponentsInChildren<Renderer> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Changes to value apply only on the next frame after isDirty is set, and only once per
		// set.
		if (isDirty) {
			isDirty = false;
			for (int i = 0; i < renderers.Length; i++) {
				renderers [i].enabled = value;
			}
		}
	}
	
	
}
