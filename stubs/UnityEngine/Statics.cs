// Stand-in for Unity's static services (Time, Application, PlayerPrefs, Input, Screen, Debug) and
// their small types: only what the game's scripts call. Input and frame timing are set by the host
// through Engine; prefs are kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// Scaled: Engine.Frame sets it to the frame's length times timeScale.
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// Both take effect at the end of the frame.
		public static void LoadLevel (int index)
		{
			Engine.Load (index);
		}

		public static void LoadLevel (string name)
		{
			Engine.Load (Engine.SceneIndex (name));
		}

		public static void OpenURL (string url)
		{
			Engine.Print ("open url " + url);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int> ();

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { return ints.TryGetValue (key, out int value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static void Save () { }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape,
		F
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch[] touches { get { return Engine.touches.ToArray (); } }
		public static Vector3 acceleration { get { return Engine.acceleration; } }

		public static Touch GetTouch (int index) { return Engine.touches [index]; }
		public static float GetAxis (string axisName) { return Engine.axes.TryGetValue (axisName, out float value) ? value : 0f; }
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print (message.ToString ()); }
		public static void LogError (object message) { Engine.Print ("error: " + message); }
	}
}
