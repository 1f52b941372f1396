using UnityEngine;

/// <summary>
/// Marks a weapon object on a car and holds the renderer of its mesh.
/// </summary>
public class Weapon : MonoBehaviour
{
	public Renderer weaponMesh;
}
