using UnityEngine;

/// <summary>
/// Marks a weapon model on a menu car; MainMenuCar lists the weapons under its mounts by it.
/// </summary>
public class MainMenuWeapon : MonoBehaviour
{
}
