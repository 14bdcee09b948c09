// Stand-in for the Unity engine: time, application and scenes, resources, player prefs, input,
// the log, the screen and the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		const float frame = 1f / 60f;
		internal static bool inFixedStep;
		static float _deltaTime;
		public static float time { get; private set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		internal static void BeginFrame()
		{
			frameCount++;
			// Every frame adds exactly 1/60 s times timeScale to time, and an unscaled 1/60 s to
			// realtimeSinceStartup. Unity instead measures the real elapsed time. With the default
			// 0.02 s fixed step, six frames here run five fixed steps.
			_deltaTime = frame * timeScale;
			time += _deltaTime;
			realtimeSinceStartup += frame;
		}
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; _deltaTime = 0; inFixedStep = false; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Application
	{
		static string _persistentDataPath = Path.GetFullPath("save");
		public static string persistentDataPath
		{
			get { return _persistentDataPath; }
			set { _persistentDataPath = Path.GetFullPath(value); Directory.CreateDirectory(_persistentDataPath); PlayerPrefs.Reload(); }
		}
		public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>
		/// The platform is always Android, the connection is always a local network, isEditor is
		/// always false and isPlaying is always true, whatever machine this runs on; Unity reports
		/// the real values.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Set once Quit was called; the host ends its loop.</summary>
		public static bool hasQuit { get; private set; }
		/// <summary>Every URL the game opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			hasQuit = true;
			PlayerPrefs.Save();
		}
		public static void LoadLevel(string name) { UnityPlayer.LoadLevel(name, false); }
		public static void LoadLevel(int index) { UnityPlayer.LoadLevel(UnityPlayer.LevelName(index), false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return UnityPlayer.LoadLevel(name, true); }
		internal static void Reset() { hasQuit = false; openedURLs.Clear(); loadedLevel = 0; loadedLevelName = ""; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		/// <summary>Where the log goes; the console unless the host or a test points it elsewhere.</summary>
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output(Convert.ToString(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { output("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { output("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { output("Exception: " + e); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return UnityPlayer.LoadAsset(path) ?? Placeholder(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object o = UnityPlayer.LoadAsset(path);
			return o != null && type.IsInstanceOfType(o) ? o : Placeholder(path, type);
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string prefix = path.TrimEnd('/') + "/";
			List<Object> found = new List<Object>();
			foreach (string p in UnityPlayer.AssetPaths())
				if (p == path || p.StartsWith(prefix))
				{
					Object o = UnityPlayer.LoadAsset(p);
					if (o != null && type.IsInstanceOfType(o)) found.Add(o);
				}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return (T[])LoadAll(path, typeof(T)); }
		/// <summary>
		/// Nothing is unloaded, and the returned operation is already done. In Unity this operation
		/// finishes later, after unused assets are freed.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }

		// Art that is not here: a blank placeholder; any other unknown path gives null, as in Unity.
		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = name };
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			return null;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> _store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, object> Store
		{
			get
			{
				if (_store == null) Reload();
				return _store;
			}
		}

		/// <summary>Forgets unsaved values and reads the store from its file again.</summary>
		public static void Reload()
		{
			_store = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
			{
				JsonElement v = p.Value;
				string kind = v[0].GetString();
				_store[p.Name] = kind == "int" ? (object)v[1].GetInt32() : kind == "float" ? (object)v[1].GetSingle() : v[1].GetString();
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			Dictionary<string, object[]> data = Store.ToDictionary(p => p.Key, p => new object[] { p.Value is int ? "int" : p.Value is float ? "float" : "string", p.Value });
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
		}

		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }
		/// <summary>The keys held now (for the plug-ins' stores built on PlayerPrefs).</summary>
		public static IEnumerable<string> Keys { get { return Store.Keys.ToList(); } }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }


	public static class Input
	{
		internal static bool held, down, up;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; } = new Vector3(0, 0, -1);
		/// <summary>
		/// Only button 0 ever reports a press or release; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>The host presses a key for the coming frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		/// <summary>
		/// A key reads as released in the frame the host passes it to PressKey, with no press or
		/// hold before it. Unity gives GetKeyUp only in the frame a held key is let go.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return keysDown.Contains(key); }
		internal static void EndFrame()
		{
			down = false;
			up = false;
			keysDown.Clear();
		}
		internal static void Reset() { held = down = up = false; keysDown.Clear(); mousePosition = Vector3.zero; acceleration = new Vector3(0, 0, -1); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static float dpi { get { return 160f; } }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
		public static string processorType { get { return "ARMv7 VFPv3 NEON"; } }
	}

	public static class QualitySettings
	{
		public static int currentLevel { get; private set; } = 5;
		/// <summary>
		/// The index is stored as given and applyExpensiveChanges is ignored; Unity uses that flag
		/// to decide whether to apply changes that are costly to switch.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = index; }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			// An unknown name is added as a new layer and its index is returned. Unity returns -1
			// for a layer that is not defined.
			if (i < 0) { names.Add(name); i = names.Count - 1; }
			return i;
		}
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
}
