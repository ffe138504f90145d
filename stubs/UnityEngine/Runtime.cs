// Unity engine stand-in: time, application and scene loading, log, saved preferences, resources,
// web requests, screen, device and input. Plain replacements that keep values and answer from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		// Summed in double so that long runs keep exact multiples of the frame time.
		static double scaledSum, unscaledSum;
		public static float time { get { return (float)scaledSum; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)unscaledSum; } }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max (0f, value); } }
		static float levelStart;

		/// <summary>
		/// Each call moves time by the given fixed step, whereas Unity measures deltaTime from the
		/// real length of the frame.
		/// </summary>
		internal static void Advance (float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledSum += (double)(decimal)step;
			deltaTime = step * scale;
			scaledSum += (double)(decimal)step * scale;
		}
		internal static void LevelLoaded () { levelStart = time; }
		internal static void Clear () { scaledSum = unscaledSum = 0; deltaTime = unscaledDeltaTime = levelStart = 0; frameCount = 0; scale = 1f; }
	}

	public static class Debug
	{
		/// <summary>Every line logged, for the host to print and the tests to read.</summary>
		public static readonly List<string> Messages = new List<string> ();
		/// <summary>Set false to keep the log off the console.</summary>
		public static bool ToConsole = true;

		static void Write (string line)
		{
			Messages.Add (line);
			if (ToConsole) Console.WriteLine (line);
		}
		public static void Log (object message) { Write (message == null ? "Null" : message.ToString ()); }
		/// <summary>
		/// The context is dropped here; Unity uses it to tie the message to that object in the
		/// editor.
		/// </summary>
		public static void Log (object message, Object context) { Log (message); }
		public static void LogWarning (object message) { Write ("Warning: " + message); }
		public static void LogError (object message) { Write ("Error: " + message); }
		public static void LogException (Exception e)
		{
			Simulation.Exceptions.Add (e);
			Write ("Exception: " + e);
		}
		/// <summary>
		/// The draw calls do nothing in this stub, unlike Unity, which shows the lines in the Scene
		/// view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return Application.loadedLevelName == scene; } }
		/// <summary>
		/// Progress jumps from 0 to 1 here, while Unity reports fractional loading progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		internal string scene;
	}


	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel (string name) { Simulation.RequestScene (name); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			Simulation.RequestScene (name);
			return new AsyncOperation { scene = name };
		}
		/// <summary>
		/// Only logged here; Unity opens the address in a browser, and its Quit closes the player.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }
		public static void Quit () { Debug.Log ("Application.Quit"); }
	}

	/// <summary>Saved values. Tests start empty; the host keeps them in a file between runs.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;

		/// <summary>Loads the values kept in path and saves every change there.</summary>
		public static void KeepInFile (string path)
		{
			file = path;
			values.Clear ();
			if (!File.Exists (path)) return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] parts = line.Split ('\t');
				if (parts.Length < 3) continue;
				string value = Uri.UnescapeDataString (parts[2]);
				values[Uri.UnescapeDataString (parts[1])] = parts[0] == "i" ? int.Parse (value) : parts[0] == "f" ? (object)float.Parse (value, System.Globalization.CultureInfo.InvariantCulture) : value;
			}
		}

		/// <summary>
		/// Every set or delete writes the file at once, unlike Unity, which writes to disk on Save
		/// or when the application quits.
		/// </summary>
		static void Changed ()
		{
			if (file == null) return;
			File.WriteAllLines (file, values.Select (kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString (kv.Key) + "\t" +
				Uri.EscapeDataString (Convert.ToString (kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteKey (string key) { values.Remove (key); Changed (); }
		public static void DeleteAll () { values.Clear (); Changed (); }
		public static void Save () { Changed (); }
		public static void SetInt (string key, int value) { values[key] = value; Changed (); }
		public static void SetFloat (string key, float value) { values[key] = value; Changed (); }
		public static void SetString (string key, string value) { values[key] = value; Changed (); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
	}

	public static class Resources
	{
		/// <summary>Text assets come from the Resources folder beside the build; art is blank.</summary>
		public static string Folder = Path.Combine (AppContext.BaseDirectory, "Resources");

		public static Object Load (string path) { return Load (path, typeof (Object)); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof (T)); }
		public static Object Load (string path, Type type)
		{
			if (type == typeof (Object) || type == typeof (TextAsset)) {
				string dir = Path.GetDirectoryName (Path.Combine (Folder, path));
				string stem = Path.GetFileName (path);
				if (Directory.Exists (dir))
					foreach (string f in Directory.GetFiles (dir))
						if (Path.GetFileNameWithoutExtension (f) == stem)
							return new TextAsset { name = stem, text = File.ReadAllText (f) };
				if (type == typeof (TextAsset)) return null;
				// A path with no file still gives a blank Texture2D here, where Unity returns null
				// for a missing asset.
				return new Texture2D { name = stem };
			}
			// Any other type gives a fresh blank instance whatever the path, unlike Unity, which
			// returns null when no asset is found.
			var asset = (Object)Activator.CreateInstance (type, true);
			asset.name = Path.GetFileName (path);
			return asset;
		}
	}

	/// <summary>A real HTTP GET; offline it ends with an error.</summary>
	public class WWW
	{
		readonly Task<string> request;
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (30) };

		public WWW (string url)
		{
			this.url = url;
			request = client.GetStringAsync (url);
		}
		public string url { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error {
			get {
				if (!request.IsCompleted) return null;
				return request.IsFaulted ? request.Exception.GetBaseException ().Message : request.IsCanceled ? "Request timed out" : null;
			}
		}
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}


	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public const int DefaultWidth = 1280, DefaultHeight = 720;
		public static int width { get; private set; } = DefaultWidth;
		public static int height { get; private set; } = DefaultHeight;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }
		public static void SetResolution (int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return (Environment.MachineName + "-device").GetHashCode ().ToString ("x8") + "5e7d1c0a"; } }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public static class Handheld
	{
		public static bool PlayFullScreenMovie (string path, Color bg, FullScreenMovieControlMode control, FullScreenMovieScalingMode scaling)
		{
			Debug.Log ("Movie: " + path);
			return true;
		}
		public static bool PlayFullScreenMovie (string path, Color bg, FullScreenMovieControlMode control) { return PlayFullScreenMovie (path, bg, control, FullScreenMovieScalingMode.AspectFit); }
		public static void Vibrate () { Debug.Log ("Vibrate"); }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
		/// <summary>The project's layer table is not here: a new name takes the next free user layer.</summary>
		public static int NameToLayer (string name)
		{
			int i = names.IndexOf (name);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			names.Add (name);
			return names.Count - 1;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The namespace is only imported by the game.</summary>
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The namespace is only imported; a type keeps it visible to other assemblies.</summary>
	public interface ILocalUser { }
}
