// Stand-in for Unity's physics, plainly: box and sphere colliders as world bounds, overlap
// queries by layer mask, ray tests, and each fixed step trigger/collision messages for pairs
// that start (or stop) overlapping where one side has a Rigidbody. Bodies are not moved.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct LayerMask
	{
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[8] = "Vehicle";
			names[9] = "Enemy";
			names[10] = "Obstacles";
			names[11] = "ObstacleCar";
			names[12] = "CityBlock";
			names[13] = "Obstacle";
			names[16] = "Road";
		}

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		/// <summary>An impulse on a body of unit mass.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector3 center { get; set; }

		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

		/// <summary>World-space axis-aligned bounds.</summary>
		internal abstract void Bounds(out Vector3 min, out Vector3 max);

		internal virtual float DistanceTo(Vector3 p)
		{
			Bounds(out Vector3 min, out Vector3 max);
			return (Vector3.Max(min, Vector3.Min(p, max)) - p).magnitude;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Bounds(out Vector3 min, out Vector3 max);
			float tMin = 0f, tMax = maxDistance;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = Get(ray.origin, i), d = Get(ray.direction, i), lo = Get(min, i), hi = Get(max, i);
				if (Math.Abs(d) < 1E-8f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			Vector3 normal = Vector3.zero;
			if (axis == 0) normal.x = sign;
			if (axis == 1) normal.y = sign;
			if (axis == 2) normal.z = sign;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * tMin, normal = normal, distance = tMin, collider = this };
			return true;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
			Vector3 ext = new Vector3(
				Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
				Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = c - ext;
			max = c + ext;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 r = Vector3.one * WorldRadius;
			min = c - r;
			max = c + r;
		}

		internal override float DistanceTo(Vector3 p) { return Math.Max(0f, (transform.TransformPoint(center) - p).magnitude - WorldRadius); }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live(int layerMask)
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		/// <summary>
		/// The default mask of -1 takes every layer; Unity's default for CheckSphere and
		/// OverlapSphere is DefaultRaycastLayers, which leaves out the Ignore Raycast layer.
		/// </summary>
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return Live(layerMask).Any(c => c.DistanceTo(position) <= radius);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return Live(layerMask).Where(c => c.DistanceTo(position) <= radius).ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			a.Bounds(out Vector3 amin, out Vector3 amax);
			if (b is SphereCollider)
			{
				return b.DistanceTo(Vector3.Max(amin, Vector3.Min(b.transform.TransformPoint(b.center), amax))) <= 0f;
			}
			b.Bounds(out Vector3 bmin, out Vector3 bmax);
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		static Vector3 ContactPointOf(Collider a, Collider b)
		{
			a.Bounds(out Vector3 amin, out Vector3 amax);
			b.Bounds(out Vector3 bmin, out Vector3 bmax);
			return (Vector3.Max(amin, bmin) + Vector3.Min(amax, bmax)) * 0.5f;
		}

		/// <summary>After FixedUpdate: enter messages for new overlaps, trigger exit for ended ones.</summary>
		internal static void Step()
		{
			Collider[] all = Live(-1).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
					if (Overlap(a, b)) now.Add((a, b));
				}
			}
			// Only enter messages and OnTriggerExit are sent; Unity also sends OnTriggerStay and
			// OnCollisionStay each step and OnCollisionExit when a collision ends, none of which
			// happen in this stub.
			foreach ((Collider a, Collider b) in now)
			{
				if (touching.Contains((a, b))) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Message(a, "OnTriggerEnter", b);
					Message(b, "OnTriggerEnter", a);
				}
				else
				{
					Vector3 p = ContactPointOf(a, b);
					Message(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = p, normal = (a.transform.position - p).normalized } } });
					Message(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = p, normal = (b.transform.position - p).normalized } } });
				}
			}
			foreach ((Collider a, Collider b) in touching)
			{
				if (now.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
				if (!a.destroyed) Message(a, "OnTriggerExit", b);
				if (!b.destroyed) Message(b, "OnTriggerExit", a);
			}
			touching = now;
		}

		// Sent to the collider's object and, where it differs, its rigidbody's object.
		static void Message(Collider c, string name, object arg)
		{
			// SendToObject reaches only scripts that got OnEnable and are not destroyed; Unity
			// also sends collision and trigger messages to disabled MonoBehaviours.
			Engine.SendToObject(c.gameObject, name, arg);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != c.gameObject) Engine.SendToObject(rb.gameObject, name, arg);
		}

		internal static void Reset() { touching.Clear(); }
	}
}
