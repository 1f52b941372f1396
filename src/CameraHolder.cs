using UnityEngine;

/// <summary>
/// Holds the main menu's two camera setups, the garage and the stage map; each setup object holds
/// its own camera and the objects shown with it, and only one is active at a time.
/// </summary>
public class CameraHolder : MonoBehaviour
{
	[SerializeField]
	private GameObject garageSetup;
	[SerializeField]
	private GameObject stageMapSetup;

	private static CameraHolder _instance;
	public static CameraHolder instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<CameraHolder>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// true shows the garage, false the stage map.
	/// </summary>
	public void SwitchSetup(bool garage)
	{
		stageMapSetup.SetActive(!garage);
		garageSetup.SetActive(garage);
	}
}
