// Stand-in for Unity's rendering, effects, animation and audio components as plain state:
// nothing is drawn or heard. Camera keeps real projection math for the screen conversions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader in this stub, cached per name, unlike Unity, which returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object { }

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get; set; }
		[NonSerialized] bool instanced;

		/// <summary>The first use gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null)
				{
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					instanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}

		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer
	{
		public Mesh mesh { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
	}

	public class Light : Behaviour { }

	/// <summary>Editor drawing; never called, as editor-only messages are never sent.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class RenderTexture : Object
	{
		public int width { get; set; } = Screen.width;
		public int height { get; set; } = Screen.height;
	}

	public static class Graphics
	{
		/// <summary>
		/// The body is empty, so dest is left as it was, while Unity renders source into dest
		/// through the material's shader.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public Color backgroundColor { get; set; } = Color.black;
		public RenderTexture targetTexture { get; set; }

		public static Camera current { get; internal set; }

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = local.z;
			return new Vector3((local.x / (z * TanHalf * Aspect) + 1f) * 0.5f, (local.y / (z * TanHalf) + 1f) * 0.5f, z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float z = position.z;
			Vector3 local = new Vector3((position.x * 2f - 1f) * z * TanHalf * Aspect, (position.y * 2f - 1f) * z * TanHalf, z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			// The ray starts at the camera position here, while Unity's starts on the near clip
			// plane.
			return new Ray(transform.position, far - transform.position);
		}
	}

	/// <summary>Plays for its duration (or until stopped when looping).</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop() { playing = false; }

		public bool isPlaying { get { return playing && gameObject.activeInHierarchy && (loop || Time.time - startedAt < duration); } }
		/// <summary>
		/// The withChildren argument is ignored here, unlike Unity, which also checks child
		/// particle systems.
		/// </summary>
		public bool IsAlive(bool withChildren = true) { return isPlaying; }
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		[NonSerialized] bool playing;

		/// <summary>
		/// Stays true until Stop in this stub, while Unity turns false once a clip that does not
		/// loop has finished.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null && isActiveAndEnabled; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Canvas : Behaviour { }

	public class CanvasRenderer : Component
	{
		public float alpha { get; private set; } = 1f;
		public void SetAlpha(float alpha) { this.alpha = alpha; }
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}
