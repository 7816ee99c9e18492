// Stand-in for Unity's static services (UnityEngine is not here): time, screen, input set by the host
// for a frame, level loading, preferences kept in memory, resources, logging.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float fixedDeltaTime { get { return Engine.Step; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Screen
	{
		public static int width = 800, height = 480, sleepTimeout;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, A, D, P, R, X, Z, Escape, LeftArrow, RightArrow }

	/// <summary>Touches, keys and tilt are set by the host; touches and keys last one frame.</summary>
	public static class Input
	{
		public static readonly List<Touch> Touches = new List<Touch>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static Vector3 acceleration;

		internal static void Clear() { EndFrame(); acceleration = Vector3.zero; }
		internal static void EndFrame() { Touches.Clear(); KeysDown.Clear(); }

		public static Touch[] touches { get { return Touches.ToArray(); } }
		public static int touchCount { get { return Touches.Count; } }
		public static Touch GetTouch(int index) { return Touches[index]; }
		public static bool GetKey(KeyCode key) { return KeysDown.Contains(key); }
		/// <summary>
		/// Reads the same set as GetKey; in Unity GetKeyDown is true only in the frame the key went
		/// down, while GetKey stays true as long as the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }

		/// <summary>"Horizontal" is -1 with the left arrow or A down, 1 with the right arrow or D.</summary>
		public static float GetAxis(string axisName)
		{
			// Any other axis name gives 0 here, while Unity throws for an axis not set up in its
			// input manager; Unity's "Horizontal" also eases towards -1 or 1 rather than jumping
			// there.
			if (axisName != "Horizontal") return 0;
			return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static void DeleteAll() { ints.Clear(); floats.Clear(); }
		public static bool HasKey(string key) { return ints.ContainsKey(key) || floats.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { float v; return floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { floats[key] = value; }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Engine.Resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
