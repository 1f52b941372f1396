// Stand-in for Unity's UnityEngine.GameObject: components, activation, tag and layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		// What the scripts on this object were last told: true once Awake/OnEnable ran for an active state.
		internal bool activeState;
		// A prefab built by the host: never in the scene, never sent messages.
		internal bool isAsset;
		internal bool persistent;
		Transform transformComponent;

		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when the tag has not been
		/// defined in its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = Engine.BuildingAsset;
			transformComponent = (Array.IndexOf(types, typeof(RectTransform)) >= 0) ? new RectTransform() : new Transform();
			transformComponent.Attach(this);
			components.Add(transformComponent);
			Engine.Register(this);
			foreach (Type t in types)
			{
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
			}
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				Transform p = transformComponent.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.RefreshActivation(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			if (type == typeof(RectTransform))
			{
				if (!(transformComponent is RectTransform)) transformComponent = transformComponent.ReplaceWith(new RectTransform());
				return transformComponent;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		internal void ReplaceTransform(Transform old, Transform now)
		{
			components[components.IndexOf(old)] = now;
			transformComponent = now;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		/// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(transformComponent, typeof(T), includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, Type type, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed) found.Add((T)(object)c);
			}
			foreach (Transform child in t.children.ToArray()) Collect(child, type, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformComponent; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				object c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)c;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here; Unity's Find also accepts a hierarchy path whose
			// names are separated by '/'.
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}
}
