// Stand-in for the Unity engine (not Unity's code): input, screen and time, all set by the host
// through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		A, X, Z,
		Escape,
		Space,
		Return,
		Mouse0, Mouse1, Mouse2,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}

		internal static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key))
				down.Add(key);
			else if (!pressed && held.Remove(key))
				up.Add(key);
		}

		internal static void SetButton(int button, bool pressed)
		{
			SetKey(KeyCode.Mouse0 + button, pressed);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Starts at 960 until the host sets it, unlike Unity, which reports the real screen width.
		/// </summary>
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
		/// <summary>
		/// Nothing reads this field, so setting it does nothing here, unlike Unity, where it
		/// controls when a device's screen dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;

		public static float realtimeSinceStartup
		{
			get { return (float)EngineHost.realtime; }
		}
	}
}
