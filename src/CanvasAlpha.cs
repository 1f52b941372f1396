using UnityEngine;

/// <summary>
/// Sets the renderer fully opaque once at start; the alpha field is not read here.
/// </summary>
public class CanvasAlpha : MonoBehaviour
{
	public float alpha;


	// Use this for initialization
	void Start ()
	{
		GetComponent<CanvasRenderer> ().SetAlpha (1f);
	}
	
}
