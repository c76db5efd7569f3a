// Stand-in for the game engine (UnityEngine): time, input, physics, logging, saved settings,
// application and resources. The host sets time, input and the screen through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode { D, H, L, R, T, Keypad0, Keypad1, Keypad2, Keypad3, Mouse0 }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host clicks, touches and presses keys, a frame at a time.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
		/// <summary>A key is down for the one frame the host gives it.</summary>
		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled box collider of a live, active object that the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (var box in Engine.sComponents.OfType<BoxCollider>())
			{
				if (box.mDestroyed || !box.enabled || !box.gameObject.activeInHierarchy)
					continue;
				Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				Vector3 c = box.transform.position;
				float tMin = 0, tMax = float.MaxValue;
				float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
				float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
				for (int i = 0; i < 3 && tMin <= tMax; i++)
				{
					if (d[i] == 0)
					{
						if (Math.Abs(o[i]) > h[i])
							tMin = float.MaxValue;
						continue;
					}
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					tMin = Math.Max(tMin, Math.Min(t1, t2));
					tMax = Math.Min(tMax, Math.Max(t1, t2));
				}
				if (tMin <= tMax && tMin < nearest)
				{
					nearest = tMin;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>Kept for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
		public static int GetInt(string key) { return sValues.TryGetValue(key, out var v) ? (int)v : 0; }
		public static float GetFloat(string key) { return sValues.TryGetValue(key, out var v) ? (float)v : 0; }
		public static void SetInt(string key, int value) { sValues[key] = value; }
		public static void SetFloat(string key, float value) { sValues[key] = value; }
		public static void DeleteAll() { sValues.Clear(); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }
		/// <summary>At the end of the frame every live object is destroyed and the host builds the level again.</summary>
		public static void LoadLevel(int level) { Engine.sLevelToLoad = level; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	/// <summary>Text assets by name, from the Resources folder beside the build.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}
}
