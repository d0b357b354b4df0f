// Stand-in of the Unity engine (headless): clock, input, scenes, settings storage, resources, log and the web.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 0.02f;
		internal static float now;
		public static float time { get { return now; } }
		/// <summary>
		/// A fixed 0.02 each frame here, while Unity's deltaTime is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return step; } }
	}

	public enum KeyCode { None, Escape, S, D }

	public static class Input
	{
		internal static Vector3 position;
		internal static bool down, held, up;
		internal static KeyCode keyUp;
		internal static GameObject target;
		public static Vector3 mousePosition { get { return position; } }
		/// <summary>
		/// Only button 0 is modelled, so the other mouse buttons never read as pressed here, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyUp(KeyCode key) { return key == keyUp && key != KeyCode.None; }
		public static bool multiTouchEnabled { get; set; }
		/// <summary>
		/// Always zero here; Unity reports the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }
	}

	public static class Application
	{
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { Host.pendingLevel = Host.sceneOrder[index]; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static int targetFrameRate { get; set; }
		public static void Quit() { Debug.Log("Application.Quit"); PlayerPrefs.Save(); Host.quit = true; }
	}

	// Kept in the file that the setting GAME_PREFS names (default: playerprefs.txt in the working folder).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		internal static string path;
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				path = path ?? Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt";
				if (!File.Exists(path)) return prefs;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = Uri.UnescapeDataString(p[2]);
					prefs[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
				return prefs;
			}
		}
		internal static void Use(string file) { path = file; prefs = null; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static float GetFloat(string key) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
				sb.Append(type).Append('\t').Append(Uri.EscapeDataString(p.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}

	public class TextAsset : Object
	{
		internal string content;
		public string text { get { return content; } }
	}

	// Reads src/Resources (or the folder the setting GAME_RESOURCES names): X.txt is a TextAsset, X.prefab a prefab
	// in the plain form "Name: Component, Component" a line, children indented by two spaces.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string folder;
		internal static string Folder
		{
			get
			{
				if (folder != null) return folder;
				folder = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); folder == null && d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) folder = Path.Combine(d.FullName, "src", "Resources");
				return folder ?? (folder = Path.Combine("src", "Resources"));
			}
		}
		public static Object Load(string path)
		{
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string file = Path.Combine(Folder, path);
			if (File.Exists(file + ".prefab")) o = Host.ParsePrefab(File.ReadAllLines(file + ".prefab"));
			else if (File.Exists(file + ".txt")) o = new TextAsset { name = Path.GetFileName(path), content = File.ReadAllText(file + ".txt") };
			return loaded[path] = o;
		}
		public static void UnloadUnusedAssets() { }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 here, unlike Unity, which gives the real screen or window height.
		/// </summary>
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed at 2048 here rather than the machine's memory in megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 2048; } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
		internal bool done, endOfFrame;
		internal float wake;
		internal Coroutine waitFor;
		internal int steppedFrame = -1;
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	// A real GET over HTTP, made when the WWW is created. The setting GAME_SERVER (for example http://127.0.0.1:8765)
	// takes the place of every URL's scheme and host, so that no request leaves this machine; without it, none is sent.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		string body = "", failure;
		/// <summary>
		/// The request runs to the end inside the constructor, so error and text are set before it
		/// returns, whereas Unity's WWW loads in the background and fills them once isDone.
		/// </summary>
		public WWW(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server)) { failure = "Couldn't resolve host name"; return; }
			Uri u = new Uri(url);
			try
			{
				HttpResponseMessage r = client.GetAsync(server.TrimEnd('/') + u.PathAndQuery).GetAwaiter().GetResult();
				body = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { failure = e.GetBaseException().Message; }
		}
		public string error { get { return failure; } }
		public string text { get { return body; } }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>
		/// Only logs the call; no Java method runs here.
		/// </summary>
		public void Call(string methodName, params object[] args) { Debug.Log("Android: " + methodName + "(" + string.Join(", ", args) + ")"); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject() : default(FieldType); }
	}
}
