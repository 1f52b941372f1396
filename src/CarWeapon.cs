/*
 * Turns on the object in a serialized weapon list whose name matches an enum value, and turns off
 * the rest. Main and side weapon choices also hand the chosen object's Weapon mesh renderer to the
 * CarManager singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarWeapon : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> weapons;

    [SerializeField]
    private List<GameObject> sideWeapons;

    [SerializeField]
    private List<GameObject> wheelWeapons;

    public void ChangeWeapon(DamageType type)
    {

        foreach (GameObject go in weapons)
        {
            // Matching compares the object name exactly with the enum's name, so with no matching
            // object every entry ends up inactive.
            if (go.name.Equals(type.ToString()))
            {
                go.SetActive(true);
                CarManager.Instance.mainWeaponRenderer = go.GetComponent<Weapon>().weaponMesh;
                Debug.Log(CarManager.Instance.mainWeaponRenderer);
            }   
            else
                go.SetActive(false);
        }
    }

    public void ChangeSideArm(SideWeaponType type)
    {

        foreach (GameObject go in sideWeapons)
        {
            if (go.name.Equals(type.ToString()))
            {
                // The renderer is read before activation, which works because GetComponent still
                // finds components on inactive objects.
                CarManager.Instance.sideWeaponRenderer = go.GetComponent<Weapon>().weaponMesh;
                go.SetActive(true);
            }
               
            else
                go.SetActive(false);
        }
    }

    public void ChangeWheelWeapon(WheelWeaponType type)
    {
        if (wheelWeapons.Count > 0)
        {
            foreach (GameObject go in wheelWeapons)
            {
                if (go.name.Equals(type.ToString())) go.SetActive(true);
                else go.SetActive(false);
            }
        }
    }
}
