using UnityEngine;
/// <summary>
/// Shows the player's saved car in the menu with its equipped weapons. The accessor does not create
/// one, so it can return null.
/// </summary>
public class CarAvatar : MonoBehaviour {
	private static CarAvatar _instance = null;
	public static CarAvatar instance
	{
		get {
			_instance = _instance ?? FindObjectOfType<CarAvatar>();

			return _instance;
		}
	}

	public MainMenuCar target;
	public Transform carHolder;
	private CarData carData;
	public Transform mainWeaponHolder;
	public Transform subWeaponHolder;
	public bool isRotating = false;
	float rotationSpeed = 1.5f;

	void Start() {
		carData = PlayerPrefsManager.Instance.PlayerData.CarData;
		SelectAvatar();
	}

	public void SelectAvatar() {
		// Only the child whose name matches the saved CarName stays active; a missing name leaves
		// target unset.
		for(int i = 0; i < carHolder.childCount; i++) {
			Transform child = carHolder.GetChild(i);
			child.gameObject.SetActive(child.name == carData.CarName);
			if(child.name == carData.CarName) {
				target = child.GetComponent<MainMenuCar>();
			}
		}
		if(target == null) {
			return;
		}
		// The side weapon is only placed when a primary weapon is set.
		if(carData.CurrentPrimaryWeapon == null) {
			return;
		}
		SetChildren(mainWeaponHolder, target.mainWeaponParent, carData.CurrentPrimaryWeapon);
		if(carData.CurrentSideWeapon == null) {
			return;
		}
		SetChildren(subWeaponHolder, target.sideWeaponParent, carData.CurrentSideWeapon);
	}

	void Update() {
		// target must be set before isRotating is turned on, or this throws.
		if(isRotating) {
			target.transform.localEulerAngles += Vector3.up * rotationSpeed;
		}
	}

	/// <summary>
	/// Returns what the mount held to parent, then moves the child named name to the mount with
	/// zero offset and hides the other children. Reparenting shrinks parent, so the index steps
	/// back after a move. Returns the last child visited, not the match.
	/// </summary>
	private Transform SetChildren(Transform parent, Transform target, string name) {
		while(target.childCount > 0) {
			target.GetChild(0).SetParent(parent);
		}
		Transform child = null;
		for(int i = 0; i < parent.childCount; i++) {
			child = parent.GetChild(i);
			if(child.name == name) {
				if(!child.gameObject.activeSelf) {
					child.gameObject.SetActive(true);
				}
				child.SetParent(target);
				i--;
				child.localPosition = Vector3.zero;
				child.localRotation = Quaternion.identity;
				
			} else {
				child.gameObject.SetActive(false);
			}
			
		}
		return child;
	}
}
