/*
 * Swaps a set of mesh renderers to a shared lock material and hides extra objects, keeping each
 * renderer's original first material so Unlock can restore it by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockRenderer : MonoBehaviour {
	[SerializeField]
	List <MeshRenderer> meshRenderers;
	[SerializeField]
	List <GameObject> gameObjects;
	List<Material> materials = new List<Material>();

	public void Initialize(){
		foreach (MeshRenderer renderer in meshRenderers) {
			materials.Add (renderer.materials [0]);
		}
	}

	public void Lock(Material mat){
		foreach (MeshRenderer renderer in meshRenderers) {
			renderer.material = mat;
		}

		DisableObjects ();
	}

	/// <summary>
	/// Relies on Initialize having run, since materials[i] pairs with meshRenderers by index;
	/// objects hidden by Lock stay hidden.
	/// </summary>
	public void Unlock(){
		int i = 0;

		foreach (MeshRenderer renderer in meshRenderers) {
			renderer.material = materials[i];
			i++;
		}
	}

	void DisableObjects(){
		if (gameObjects != null && gameObjects.Count > 0) {
			foreach (GameObject obj in gameObjects) {
				if (obj != null && obj.activeSelf) {
					obj.SetActive (false);
				}
			}
		}
	}
}
