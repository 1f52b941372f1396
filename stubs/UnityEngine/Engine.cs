// The engine stand-in's runtime (Unity's player loop, scene manager and asset database, plainly
// rebuilt): the host registers prefabs and scene builders, loads scenes and runs frames here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<GameObject> pendingRoots = new List<GameObject>();
		static (string name, AsyncOperation op)? pendingLoad;
		static int buildDepth;
		static int assetDepth;

		/// <summary>Exceptions thrown by scripts: logged and kept, as Unity logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static bool BuildingAsset { get { return assetDepth > 0; } }
		internal static bool Building { get { return assetDepth > 0 || buildDepth > 0; } }

		// ---- host API ----

		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }
		public static void RegisterScene(string name, int buildIndex, Action build) { scenes[name] = (buildIndex, build); }

		/// <summary>Loads a scene at once (the host's first scene).</summary>
		public static void LoadScene(string name) { DoLoad(name); }

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>Runs code of the host, such as a click, as Unity runs an event: exceptions are logged.</summary>
		public static void Run(Action action) { Guard(action); }

		/// <summary>Ends the program as Unity quits: every object is destroyed and the preferences are saved.</summary>
		public static void Quit()
		{
			// Unity sends OnApplicationQuit to every active game object before quitting; nothing
			// sends it here, so scripts only get OnDisable and OnDestroy from the teardown.
			foreach (GameObject go in sceneObjects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			PlayerPrefs.Save();
		}

		/// <summary>Forgets every object, prefab, scene, coroutine, input and time: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in sceneObjects.ToList())
			{
				// Its components read as destroyed too, as after Destroy, so kept references (observers) are null.
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			sceneObjects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			prefabBuilders.Clear();
			prefabs.Clear();
			scenes.Clear();
			pendingRoots.Clear();
			pendingLoad = null;
			buildDepth = assetDepth = 0;
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			PlayerPrefs.Reset();
			Application.loadedLevelName = string.Empty;
			Application.loadedLevel = -1;
			EventSystems.EventSystem.current = null;
		}

		// ---- registry ----

		internal static void Register(GameObject go)
		{
			if (go.isAsset) return;
			sceneObjects.Add(go);
			if (buildDepth > 0) pendingRoots.Add(go);
			else go.activeState = true;
		}

		internal static IEnumerable<GameObject> SceneObjects() { return sceneObjects.ToArray(); }

		/// <summary>The scene's root objects, in creation order.</summary>
		public static GameObject[] Roots() { return sceneObjects.Where(g => g.transform.parent == null).ToArray(); }

		internal static GameObject LoadPrefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject cached)) return cached;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			assetDepth++;
			try { cached = build(); }
			finally { assetDepth--; }
			prefabs[path] = cached;
			return cached;
		}

		/// <summary>Runs a builder with messages held back, then wakes what it made, as a scene load does.</summary>
		public static T Build<T>(Func<T> build)
		{
			buildDepth++;
			T result;
			try { result = build(); }
			finally { buildDepth--; }
			if (buildDepth == 0)
			{
				List<GameObject> made = pendingRoots.ToList();
				pendingRoots.Clear();
				foreach (GameObject go in made)
				{
					Transform p = go.transform.parent;
					if (p == null || !made.Contains(p.gameObject)) RefreshActivation(go);
				}
			}
			return result;
		}

		// ---- messages ----

		static MethodInfo FindMessage(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(AnyInstance).FirstOrDefault(x => x.Name == name);
				if (m != null) break;
			}
			messages[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a message by name if the script has it; an IEnumerator result runs as a coroutine.</summary>
		public static void Send(Behaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMessage(b.GetType(), name);
			if (m == null) return;
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			object result = null;
			Guard(() => result = m.Invoke(b, pass));
			if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine, null);
		}

		/// <summary>Calls a method by name on any object, as SendMessage does; exceptions are logged.</summary>
		public static void Call(object target, string name, params object[] args)
		{
			MethodInfo m = FindMessage(target.GetType(), name);
			if (m != null) Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
		}

		internal static object InvokeByName(Object target, string name, object arg)
		{
			MethodInfo m = FindMessage(target.GetType(), name);
			if (m == null) return null;
			return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Debug.LogException(e);
			}
		}

		/// <summary>Unity's GameObject.SendMessage: the method by name on every live script of the object.</summary>
		public static void SendMessage(GameObject go, string name, params object[] args) { SendToObject(go, name, args); }

		/// <summary>Sends a message to every live behaviour on a GameObject.</summary>
		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				// No error is logged when no script on the object has the method, unlike Unity's
				// SendMessage, whose default options require a receiver and log an error when none
				// is found.
				if (c is Behaviour b && b.enableSent && !b.destroyed) Send(b, name, args);
			}
		}

		// ---- lifecycle ----

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObject.isAsset || buildDepth > 0 || !c.gameObject.activeState) return;
			if (c is Behaviour b) Activate(b);
		}

		static void Activate(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeState)
			{
				b.enableSent = true;
				Send(b, "OnEnable");
			}
		}

		static void Deactivate(Behaviour b)
		{
			if (!b.enableSent) return;
			b.enableSent = false;
			Send(b, "OnDisable");
		}

		internal static void BehaviourToggled(Behaviour b)
		{
			if (b.gameObject == null || b.gameObject.isAsset || !b.gameObject.activeState) return;
			if (b.enabled) Activate(b);
			else Deactivate(b);
		}

		/// <summary>Brings the scripts under go in line with its active state in the hierarchy.</summary>
		internal static void RefreshActivation(GameObject go)
		{
			if (go == null || go.isAsset || buildDepth > 0) return;
			bool now = go.activeInHierarchy;
			if (now != go.activeState)
			{
				go.activeState = now;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is Behaviour b) || b.destroyed) continue;
					if (now) Activate(b);
					else Deactivate(b);
				}
				if (!now) StopCoroutines(go);
			}
			foreach (Transform child in go.transform.children.ToArray()) RefreshActivation(child.gameObject);
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				go.destroyed = true;
				go.activeState = false;
				sceneObjects.Remove(go);
				StopCoroutines(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject?.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				Deactivate(b);
				if (b.awoken) Send(b, "OnDestroy");
				if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static GameObject CopyHierarchy(GameObject original) { return CopyHierarchy(original, out _); }

		internal static GameObject CopyHierarchy(GameObject original, out Dictionary<Object, Object> map)
		{
			Dictionary<Object, Object> m = new Dictionary<Object, Object>();
			GameObject copy = Build(() =>
			{
				GameObject root = CopyObjects(original, null, m);
				root.name = original.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in m.ToList())
				{
					if (pair.Key is Component from && !(pair.Key is Transform)) CopyFields(from, (Component)pair.Value, m);
				}
				return root;
			});
			map = m;
			return copy;
		}

		static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = original.tag;
			go.layer = original.layer;
			go.activeSelfFlag = original.activeSelfFlag;
			map[original] = go;
			map[original.transform] = go.transform;
			CopyFields(original.transform, go.transform, map);
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.Attach(go);
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in original.transform.children) CopyObjects(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies what Unity serializes: every field of the engine's own components, and the
		/// public or [SerializeField] fields of scripts; references inside the copy point at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = false;
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				engineType |= t.Assembly == typeof(Engine).Assembly && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);
				foreach (FieldInfo f in t.GetFields(AnyInstance))
				{
#pragma warning disable SYSLIB0050
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) continue;
#pragma warning restore SYSLIB0050
					bool userField = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!engineType && !userField) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
			// A class marked [Serializable] that is not a Unity object returns false here, so such
			// fields in a clone keep whatever its constructor made, while Unity's Instantiate
			// deep-copies them.
			return t.IsValueType && !t.IsGenericType;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
					return na;
				case IList l when value.GetType().IsGenericType:
					IList nl = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in l) nl.Add(CopyValue(item, map));
					return nl;
				case Events.UnityEventBase e:
					return e.CopyWith(target => target is Object t && map.TryGetValue(t, out Object m) ? m : target);
				default:
					return value;
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastStepFrame = Time.frameCount;
			co.waitingOn = null;
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object current = co.routine.Current;
			if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			if (current is IEnumerator nested) current = StartCoroutine(co.owner, nested, null);
			co.waitingOn = current;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner.gameObject == go).ToList())
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitingOn)
			{
				case WaitForEndOfFrame _:
					return false;
				case WaitForSeconds _:
					return Time.time >= co.resumeAt - 1E-05f && co.lastStepFrame < Time.frameCount;
				case Coroutine nested:
					return nested.done;
				case AsyncOperation op:
					return op.isDone;
				default:
					return co.lastStepFrame < Time.frameCount;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				bool ready = endOfFrame ? co.waitingOn is WaitForEndOfFrame : Ready(co);
				if (ready) Step(co);
			}
		}

		// ---- scenes ----

		internal static AsyncOperation QueueLoad(string name)
		{
			AsyncOperation op = new AsyncOperation();
			pendingLoad = (name, op);
			return op;
		}

		static void DoLoad(string name)
		{
			if (!scenes.TryGetValue(name, out var scene))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in sceneObjects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = scene.index;
			Build(() => { scene.build(); return 0; });
			foreach (Behaviour b in LiveBehaviours()) Send(b, "OnLevelWasLoaded", scene.index);
		}

		// ---- the frame ----

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is Behaviour b && b.enableSent && !b.destroyed) list.Add(b);
				}
			}
			return list;
		}

		static void SendAll(string name)
		{
			foreach (Behaviour b in LiveBehaviours())
			{
				if (b.enableSent && !b.destroyed && FindMessage(b.GetType(), name) != null) Send(b, name);
			}
		}

		/// <summary>One frame: scene load, Start, a fixed step with physics, Update, coroutines,
		/// LateUpdate, rendering, end-of-frame coroutines, then deferred destroys.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			if (pendingLoad != null)
			{
				var load = pendingLoad.Value;
				pendingLoad = null;
				DoLoad(load.name);
				load.op.isDone = true;
			}
			foreach (Behaviour b in LiveBehaviours())
			{
				if (!b.started && b.enableSent && !b.destroyed)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// Exactly one FixedUpdate and one physics step run per frame, whatever the frame's
			// time; Unity runs zero or more fixed steps per frame to keep pace with its fixed
			// timestep.
			SendAll("FixedUpdate");
			Physics.Step();
			SendAll("Update");
			RunCoroutines(false);
			SendAll("LateUpdate");
			Render();
			RunCoroutines(true);
			// Deferred destroys run after rendering and the end-of-frame coroutines; Unity
			// destroys such objects after the Update loop but before rendering, so here they still
			// get OnWillRenderObject and OnRenderImage in the frame they were destroyed.
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
		}

		static void Render()
		{
			foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			{
				if (!cam.enabled) continue;
				Camera.current = cam;
				foreach (Behaviour b in LiveBehaviours())
				{
					// Sent, for each enabled camera, to every live script whose object has a
					// Renderer, with no visibility test; Unity sends it only when the object is
					// visible to that camera.
					if (FindMessage(b.GetType(), "OnWillRenderObject") != null && b.GetComponent<Renderer>() != null) Send(b, "OnWillRenderObject");
				}
				foreach (Component c in cam.gameObject.components.ToArray())
				{
					// No image is drawn here: the source argument is the camera's own
					// targetTexture and the destination is null, whereas Unity passes a texture
					// holding the rendered image as the source.
					if (c is Behaviour b && b.enableSent) Send(b, "OnRenderImage", cam.targetTexture, null);
				}
				Camera.current = null;
			}
		}
	}
}
