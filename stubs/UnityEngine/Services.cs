// Stand-in for the Unity engine's static services: input, time, screen, application, prefs, log, random, resources, raycasts.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The frame's touches and Escape key; as on a device, the mouse follows the first touch.
	/// </summary>
	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static Vector3 mousePosition { get { return touchCount > 0 ? Engine.touches[0].position : Vector2.zero; } }

		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Engine.escape; }
		public static bool GetMouseButton(int button) { return button == 0 && touchCount > 0; }
	}

	public static class Time
	{
		public static float time { get { return Engine.frame * Engine.frameTime; } }
		public static float deltaTime { get { return Engine.frameTime; } }
		public static float timeSinceLevelLoad { get { return (Engine.frame - Engine.levelFrame) * Engine.frameTime; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit()
		{
			Engine.print("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Engine.print("open URL " + url); }
	}

	/// <summary>
	/// Kept in memory and, when file is set, in that file as one "key=value" line a pref.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int>();
		static string path;

		public static IReadOnlyDictionary<string, int> all { get { return prefs; } }

		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				prefs.Clear();
				if (path == null || !File.Exists(path)) return;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] pair = line.Split('=');
					int number;
					if (pair.Length == 2 && int.TryParse(pair[1].Trim(), out number)) prefs[pair[0].Trim()] = number;
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			if (path != null) File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.print("log " + message); }
		public static void Break() { Engine.print("Debug.Break"); }
	}

	/// <summary>
	/// One generator, seeded anew by Engine.reset, so the same input plays the same run.
	/// </summary>
	public static class Random
	{
		internal static System.Random generator = new System.Random(Engine.seed);

		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}

	/// <summary>
	/// Finds files under Resources/ beside the build; null where none is.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string pattern = Path.GetFileName(path) + ".*";
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, pattern).Length == 0) return null;
			T asset = new T();
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static Object Load(string path) { return Load<Object>(path); }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			hit.collider = Engine.raycast(ray);
			return hit.collider != null;
		}
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
	}
}
