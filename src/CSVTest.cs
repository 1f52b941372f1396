using UnityEngine;
using LitJson;

/// <summary>
/// Both callbacks are empty, so attaching this component has no effect.
/// </summary>
public class CSVTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
