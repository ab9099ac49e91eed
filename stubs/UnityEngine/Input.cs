// Stand-in for UnityEngine.Input (the engine is not here): no device; nothing is pressed unless the host
// or a test sets it with SetKey, SetButton, SetAxis and mousePosition.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<string> s_Held = new HashSet<string>();
		static HashSet<string> s_Prev = new HashSet<string>();
		static readonly HashSet<string> s_Down = new HashSet<string>();
		static readonly HashSet<string> s_Up = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }
		public static string inputString { get; set; } = "";
		/// <summary>
		/// These are fixed values: no mouse and no touches are ever reported here, where Unity
		/// reports the devices present.
		/// </summary>
		public static bool mousePresent { get { return false; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; }
		public static string compositionString { get { return ""; } }
		public static IMECompositionMode imeCompositionMode { get; set; }

		static string Key(KeyCode k) { return "key:" + k; }
		static string Button(string b) { return "button:" + b; }

		// ---- set by the host or a test ----

		public static void SetKey(KeyCode key, bool down) { Set(Key(key), down); }
		public static void SetMouseButton(int button, bool down) { Set(Key(KeyCode.Mouse0 + button), down); }
		public static void SetButton(string buttonName, bool down) { Set(Button(buttonName), down); }
		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

		static void Set(string id, bool down)
		{
			if (down) s_Held.Add(id);
			else s_Held.Remove(id);
		}

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (string id in s_Held) if (!s_Prev.Contains(id)) s_Down.Add(id);
			foreach (string id in s_Prev) if (!s_Held.Contains(id)) s_Up.Add(id);
			s_Prev = new HashSet<string>(s_Held);
		}

		internal static void ResetInputState()
		{
			s_Held.Clear();
			s_Prev.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_Axes.Clear();
			mousePosition = Vector3.zero;
		}

		// ---- read by the game ----

		public static bool GetKey(KeyCode key) { return s_Held.Contains(Key(key)); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(Key(key)); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(Key(key)); }
		/// <summary>
		/// A name that matches no KeyCode gives false here, where Unity throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { KeyCode k; return TryKey(name, out k) && GetKey(k); }
		public static bool GetKeyDown(string name) { KeyCode k; return TryKey(name, out k) && GetKeyDown(k); }
		public static bool GetKeyUp(string name) { KeyCode k; return TryKey(name, out k) && GetKeyUp(k); }

		static bool TryKey(string name, out KeyCode k)
		{
			string n = name.Replace(" ", "");
			if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
			return Enum.TryParse(n, true, out k);
		}

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// Unknown button names read false here, and GetAxis gives 0 for an unknown axis. Unity
		/// throws an ArgumentException for both.
		/// </summary>
		public static bool GetButton(string buttonName) { return s_Held.Contains(Button(buttonName)); }
		public static bool GetButtonDown(string buttonName) { return s_Down.Contains(Button(buttonName)); }
		public static bool GetButtonUp(string buttonName) { return s_Up.Contains(Button(buttonName)); }

		public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0f ? 1f : (v < 0f ? -1f : 0f); }

		public static bool anyKey { get { return s_Held.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }

		public static string[] GetJoystickNames() { return new string[0]; }

		public static void ResetInputAxes()
		{
			s_Axes.Clear();
			s_Held.Clear();
		}
	}

	public enum IMECompositionMode
	{
		Auto,
		On,
		Off
	}
}
