// Stand-in for the engine's static services (UnityEngine): written from the game's calls, not from the maker's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
		public float deltaTime { get; set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
		public static Vector3 acceleration => Engine.Acceleration;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest hit on the boxes of enabled colliders, triggers too.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// near starts at 0, so a ray that starts inside a box hits it at distance 0. Unity
			// does not report a collider that the ray starts inside.
			hit = default;
			float best = float.PositiveInfinity;
			foreach (var c in Engine.Colliders())
			{
				Bounds b = c.bounds;
				float near = 0, far = float.PositiveInfinity;
				bool missed = false;
				for (int i = 0; i < 3 && !missed; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
					if (Math.Abs(d) < 1e-9f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					missed = near > far;
				}
				if (missed || near >= best) continue;
				best = near;
				hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	public class ContactPoint { public Vector3 point; }

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;
		public Transform transform => gameObject.transform;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Collider collider;
		public CharacterController controller;
		public Vector3 point, moveDirection;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);
	}

	public static class Screen
	{
		/// <summary>
		/// Starts at 480 by 320, and SetResolution changes it at once. Unity reports the real
		/// screen and applies a new resolution only after the frame ends.
		/// </summary>
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 320;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Application
	{
		public static int loadedLevel => Engine.LoadedLevel;
		public static void LoadLevelAsync(int index) => Engine.Levels.Add(index.ToString());
		public static void LoadLevelAsync(string name) => Engine.Levels.Add(name);
		public static void OpenURL(string url) => Engine.Urls.Add(url);
		public static void Quit() => Engine.QuitAsked = true;
	}

	public static class Handheld
	{
		public static void Vibrate() => Engine.Vibrations++;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Lines.Add(message?.ToString());
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		static int seedValue;
		/// <summary>
		/// The seed feeds System.Random, so a given seed does not give the numbers that Unity's own
		/// generator gives for it.
		/// </summary>
		public static int seed { get => seedValue; set { seedValue = value; rng = new System.Random(value); } }
		// Leaves out max.
		public static int Range(int min, int max) => max > min ? min + rng.Next(max - min) : max < min ? min - rng.Next(min - max) : min;
		// Includes max.
		public static float Range(float min, float max) => min + (max - min) * (rng.Next(0x1000001) / (float)0x1000000);
	}

	public enum ScaleMode { ScaleAndCrop }

	public static class GUI
	{
		internal static Vector2? click;
		static Vector2 windowAt;

		public delegate void WindowFunction(int id);
		internal static GUISkin builtIn = new GUISkin();
		static GUISkin chosen;
		// Set to null: the default skin again.
		public static GUISkin skin { get => chosen ?? builtIn; set => chosen = value; }
		public static int depth { get; set; }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Vector2 outer = windowAt;
			windowAt = new Vector2(clientRect.x, clientRect.y);
			try { func(id); } finally { windowAt = outer; }
			return clientRect;
		}

		// True when this frame's click lies in the rect; GUI space runs down from the top of the screen.
		public static bool Button(Rect position, string text) =>
			click is Vector2 c && position.Contains(new Vector2(c.x - windowAt.x, Screen.height - c.y - windowAt.y));

		/// <summary>
		/// Label and DrawTexture draw nothing here, unlike Unity's.
		/// </summary>
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}
