// Stand-in for the Unity engine's services (Unity is not available here): the frame clock, the
// screen, input from the host, the application, saved preferences, resources, and the device's
// plain stand-ins (movie player, network reachability, caching, GL, debug drawing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	/// <summary>A frame clock, not the wall clock, so runs repeat.</summary>
	public static class Time
	{
		internal static double now, realtime, levelStart;
		static float lastDelta;

		public static float deltaTime => lastDelta;
		public static float time => (float)now;
		public static float realtimeSinceStartup => (float)realtime;
		public static float timeSinceLevelLoad => (float)(now - levelStart);

		internal static void Tick()
		{
			lastDelta = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			now += lastDelta;
			realtime += lastDelta;
		}

		/// <summary>Time that passes with no frame, as while the app is suspended: only the real
		/// time clock moves.</summary>
		public static void Suspend(float seconds) => realtime += seconds;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape, Home }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static FrameInput frame = new FrameInput();
		static Vector3 mouse;
		public static Vector3 acceleration;

		internal static void Apply(FrameInput f)
		{
			frame = f;
			if (f.mousePosition.HasValue) mouse = f.mousePosition.Value;
		}

		public static Touch[] touches => (Touch[])frame.touches.Clone();
		public static int touchCount => frame.touches.Length;
		public static Touch GetTouch(int index) => frame.touches[index];
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && frame.mouseDown;
		public static bool GetKeyDown(KeyCode key) => frame.keys.Contains(key);
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) => Engine.RequestLevel(name);
		public static void Quit() { Engine.quitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	/// <summary>Saved to a JSON file whose path the host sets, so values last from run to run.
	/// Each key holds an int, a float or a string; a missing key reads 0, 0f or "".</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static string _path = "prefs.json";
		static Store store = Load(_path);

		static Store Load(string file) =>
			File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();

		public static string path { get => _path; set { _path = value; store = Load(value); } }

		static void Save() => File.WriteAllText(_path, JsonSerializer.Serialize(store));

		public static void SetInt(string key, int value) { Forget(key); store.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Forget(key); store.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Forget(key); store.strings[key] = value ?? ""; Save(); }

		static void Forget(string key) { store.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }

		public static int GetInt(string key) => store.ints.TryGetValue(key, out int v) ? v : 0;
		public static float GetFloat(string key) => store.floats.TryGetValue(key, out float v) ? v : 0f;
		public static string GetString(string key) => store.strings.TryGetValue(key, out string v) ? v : "";

		/// <summary>Every saved key with its value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All =>
			store.ints.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString()))
				.Concat(store.floats.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture))))
				.Concat(store.strings.Select(p => new KeyValuePair<string, string>(p.Key, "\"" + p.Value + "\"")))
				.OrderBy(p => p.Key, StringComparer.Ordinal);
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture { }

	public class Font : Object { }

	/// <summary>Textures and fonts are blank placeholders named after their path, one object per
	/// path; prefabs come from the host's table, and a path it lacks gives null.</summary>
	public static class Resources
	{
		public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject go)) return go;
			return Placeholder(path, path.StartsWith("fonts/") ? typeof(Font) : typeof(Texture2D));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (typeof(GameObject).IsAssignableFrom(systemTypeInstance))
				return prefabs.TryGetValue(path, out GameObject go) ? go : null;
			if (systemTypeInstance == typeof(Font) || systemTypeInstance == typeof(Texture) || systemTypeInstance == typeof(Texture2D))
				return Placeholder(path, systemTypeInstance == typeof(Font) ? typeof(Font) : typeof(Texture2D));
			return Load(path);
		}

		static Object Placeholder(string path, Type type)
		{
			string key = type.Name + ":" + path;
			if (!placeholders.TryGetValue(key, out Object o))
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = path;
				placeholders[key] = o;
			}
			return o;
		}
	}

	public static class SystemInfo
	{
		public static string deviceName => Environment.MachineName;
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaWiFiNetwork }
	public enum iPhoneMovieControlMode { CancelOnTouch }
	public enum iPhoneMovieScalingMode { Fill }

	public static class iPhoneSettings
	{
		/// <summary>Set by the host; online unless told otherwise.</summary>
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}

	public static class iPhoneUtils
	{
		/// <summary>No movie player here: prints the movie's name.</summary>
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode) =>
			Debug.Log("PlayMovie " + path);
	}

	/// <summary>No network here: the request object is only built.</summary>
	public sealed class WWW
	{
		public WWW(string url) { }
		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class Debug
	{
		internal static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
		internal static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
