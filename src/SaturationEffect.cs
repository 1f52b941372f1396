/*
 * Image effect that blits each rendered frame through a material built lazily from rbShader, and
 * exposes the last awakened instance statically.
 */
using UnityEngine;

public class SaturationEffect : MonoBehaviour
{
	public Shader rbShader;
	Material rbMaterial;
	bool isOpenGL;
	
	public static SaturationEffect instance;
	
	Material GetMaterial ()
	{
		if (rbMaterial == null) {
			rbMaterial = new Material (rbShader);
			// HideAndDontSave keeps the material out of the scene and unsaved, so OnDestroy must
			// destroy it explicitly.
			rbMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		return rbMaterial;
	}
	void Awake ()
	{
		instance = this;
	}

	void OnDestroy ()
	{
		if (rbMaterial != null) {
			DestroyImmediate (rbMaterial);
		}
	}
	
	void Start ()
	{
		if (rbShader == null) {
			Debug.LogError ("shader missing!", this);
		}
		isOpenGL = SystemInfo.graphicsDeviceVersion.StartsWith ("OpenGL");
	}

    void OnRenderImage (RenderTexture source, RenderTexture dest)
	{
		Graphics.Blit (source, dest, GetMaterial ());
	}
}
