using UnityEngine;

/// <summary>
/// Holds the gas control reference. The script has no behaviour of its own.
/// </summary>
public class MobileAccelerator : MonoBehaviour
{

    public RCCUIController gas;

	// Update is called once per frame
	void Update ()
    {
	}
}
