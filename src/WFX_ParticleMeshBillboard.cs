/*
 * Each time a camera is about to render the object, rewrites a private copy of the particle mesh
 * so its vertices turn to face that camera.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour {


	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] rvertices;
	
	void Awake () {
		// A per-instance copy, so the shared mesh asset is left unchanged.
		mesh = GameObject.Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		vertices = new Vector3[mesh.vertices.Length];
		for(int i = 0; i < vertices.Length; ++i) {
			vertices[i] = mesh.vertices[i];
		}
		rvertices = new Vector3[vertices.Length];

	}
	
	void OnWillRenderObject () {
		if(mesh == null || Camera.current == null) return;
		
		Quaternion cr = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		
		Quaternion inv = Quaternion.Inverse(transform.rotation);
		for(int i = 0; i < rvertices.Length; ++i) {
			rvertices[i] = cr * vertices[i];
			// Undoing the object's own rotation leaves only the camera's orientation applied.
			rvertices[i] = inv * rvertices[i];
		}
		mesh.vertices = rvertices;
	}
}
