// Stand-in for Unity's Input: keys, touches (the first one drags the simulated mouse) and the mouse position, set by the host for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Space = 32, H = 104 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>The first touch drags the simulated mouse: "Mouse X"/"Mouse Y" move 0.1 per pixel of its delta.</summary>
		public static float GetAxis(string axisName)
		{
			Vector2 delta = touchList.Length > 0 ? touchList[0].deltaPosition * 0.1f : Vector2.zero;
			return axisName == "Mouse X" ? delta.x : axisName == "Mouse Y" ? delta.y : 0f;
		}
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		// ---- set by the host for the next frame ----

		public static void PressKey(KeyCode key)
		{
			down.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			up.Add(key);
		}

		/// <summary>Touches held for one frame only.</summary>
		public static void SetTouches(params Touch[] list) { touchList = list; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			touchList = new Touch[0];
		}

		internal static void Reset()
		{
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}
}
