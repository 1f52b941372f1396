/*
 * Gathers a menu car's weapon objects at Awake. For each of the child transforms CarWeapons,
 * SideWeapons and WheelWeapons, it collects the GameObject of every MainMenuWeapon beneath it into
 * one of three arrays. These are exposed with the serialized weapon parents and renderer. An array
 * stays null when its child transform is missing or isActive is false at Awake.
 */
using UnityEngine;

public class MainMenuCar : MonoBehaviour {
	public GameObject[] MainWeaponList { get; private set; }
	public GameObject[] SideWeaponList { get; private set; }
	public GameObject[] WheelWeaponList { get; private set; }

	public CarWeaponsSlotType slotType;
	[SerializeField]
	public Transform mainWeaponParent, sideWeaponParent;
	[SerializeField]
	public MeshRenderer meshRen;
	public bool isActive = true;

	void Awake()
	{
 		if (isActive)
			InitializeLists ();
	}

	void InitializeLists(){
		// FindChild looks these names up among direct children.
		Transform mainparent = transform.FindChild ("CarWeapons");
		Transform sideparent = transform.FindChild ("SideWeapons");
		Transform wheelparent = transform.FindChild ("WheelWeapons");

		if (mainparent != null) {
			// The default overload skips inactive objects, so disabled weapons are left out of the
			// array.
			MainMenuWeapon[] weaponlist = mainparent.GetComponentsInChildren<MainMenuWeapon> ();

			GameObject[] gameobjectLists = new GameObject[weaponlist.Length];
			for (int i = 0; i < weaponlist.Length; i++) {
				gameobjectLists [i] =  weaponlist [i].gameObject;
			}

			MainWeaponList = gameobjectLists;
		}

		if (sideparent != null) {
			MainMenuWeapon[] weaponlist = sideparent.GetComponentsInChildren<MainMenuWeapon> ();

			GameObject[] gameobjectLists = new GameObject[weaponlist.Length];
			for (int i = 0; i < weaponlist.Length; i++) {
				gameobjectLists [i] =  weaponlist [i].gameObject;
			}

			SideWeaponList = gameobjectLists;
		}

		if (wheelparent != null) {
			MainMenuWeapon[] weaponlist = wheelparent.GetComponentsInChildren<MainMenuWeapon> ();

			GameObject[] gameobjectLists = new GameObject[weaponlist.Length];
			for (int i = 0; i < weaponlist.Length; i++) {
				gameobjectLists [i] =  weaponlist [i].gameObject;
			}

			WheelWeaponList = gameobjectLists;
		}
	}



	public Transform MainWeaponParent{
		get{ return mainWeaponParent; }
	}

	public Transform SideWeaponParent{
		get{ return sideWeaponParent; }
	}

	public MeshRenderer VehicleRenderer{
		get{ return meshRen; }
	}
}
