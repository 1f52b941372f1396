/*
 * On click, raycasts the mouse onto this collider and spawns the demo particle at the hit point,
 * facing along the surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour {

	public WFX_Demo demo;

	void OnMouseDown()
	{
		RaycastHit hit = new RaycastHit();
		if(GetComponent<Collider>().Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999.0f))
		{
			GameObject go = demo.spawnParticle();
			go.transform.position = hit.point;
			go.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
		}
	}
}
