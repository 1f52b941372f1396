// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems) as plain state: nothing is drawn; the host's click invokes a Button.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase CopyWith(Func<object, object> remapTarget);
	}

	/// <summary>Listeners added while a scene or prefab is built stand for the ones Unity keeps in
	/// the scene file: copies of the object get them pointed at the copies.</summary>
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> persistent = new List<UnityAction>();
		readonly List<UnityAction> runtime = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			if (Engine.Building) persistent.Add(call);
			else runtime.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			runtime.Remove(call);
			persistent.Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in persistent.Concat(runtime).ToList()) call();
		}

		internal override UnityEventBase CopyWith(Func<object, object> remapTarget)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (UnityAction call in persistent)
			{
				object target = remapTarget(call.Target);
				copy.persistent.Add(target == call.Target ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method));
			}
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1f;
		public Sprite sprite { get; set; }
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Knows whether the pointer (the first touch, else the mouse) lies on an active UI
	/// graphic that takes raycasts: one whose rect (its position on a screen-sized canvas centred on
	/// its root, and sizeDelta) holds the point.</summary>
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; set; }

		void OnEnable() { current = this; }

		public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

		public bool IsPointerOverGameObject(int pointerId)
		{
			Vector2 p = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
			foreach (UI.Graphic g in FindObjectsOfType<UI.Graphic>())
			{
				RectTransform rt = g.rectTransform;
				if (!g.enabled || !g.raycastTarget || rt == null || !Visible(rt)) continue;
				Vector3 local = rt.position - rt.root.position;
				Vector2 size = Vector2.zero;
				size.x = rt.sizeDelta.x * rt.lossyScale.x;
				size.y = rt.sizeDelta.y * rt.lossyScale.y;
				float cx = Screen.width / 2f + local.x, cy = Screen.height / 2f + local.y;
				if (Math.Abs(p.x - cx) <= size.x / 2f && Math.Abs(p.y - cy) <= size.y / 2f) return true;
			}
			return false;
		}

		static bool Visible(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts) return false;
			}
			return true;
		}
	}
}
