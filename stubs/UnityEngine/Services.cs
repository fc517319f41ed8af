// Stand-in for the Unity engine's services: Debug, Time, Input, Screen, Application, PlayerPrefs,
// Resources, SceneManager, WWW / WWWForm (real HTTP through HttpClient), AssetBundle, Caching,
// and the phone (Handheld, AndroidJavaClass / AndroidJavaObject, which only log).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Engine.Write(message?.ToString());
		public static void LogWarning(object message) => Engine.Write("Warning: " + message);
		public static void LogError(object message) => Engine.Write("Error: " + message);
		public static void LogException(Exception e) => Engine.Write("Exception: " + e);
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// This is the fixed frame step, so timeScale has no effect; Unity scales deltaTime by
		/// timeScale.
		/// </summary>
		public static float deltaTime => Engine.FrameTime;
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// realtimeSinceStartup moves by the frame step and not by the wall clock, unlike Unity.
		/// </summary>
		internal static void Advance(float dt) { time += dt; realtimeSinceStartup += dt; frameCount++; }
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>The mouse and touch state, set by the host before a frame.</summary>
	public static class Input
	{
		static bool s_Pressed;
		static int s_ChangeFrame = -1;
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>Presses or lets go of the mouse button from the next frame on.</summary>
		public static void SetMouseButton(bool pressed)
		{
			if (pressed != s_Pressed) { s_Pressed = pressed; s_ChangeFrame = Time.frameCount + 1; }
		}
		/// <summary>
		/// Only the left button (0) is ever pressed in this stub, and touches are not turned into
		/// mouse input.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && s_Pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_Pressed && s_ChangeFrame == Time.frameCount;
		public static bool GetMouseButtonUp(int button) => button == 0 && !s_Pressed && s_ChangeFrame == Time.frameCount;
		internal static void Reset() { s_Pressed = false; s_ChangeFrame = -1; mousePosition = Vector3.zero; touches = new Touch[0]; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values in this stub; Unity reports the real screen size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { Japanese, English }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static int targetFrameRate { get; set; }
		/// <summary>The folder of PlayerPrefs: the PERSISTENT_DATA_PATH setting, else a folder in the user's data.</summary>
		public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-player");
		/// <summary>
		/// Only logs here; Unity opens the address in the browser, and Quit closes the player.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() => Debug.Log("Application.Quit");
	}

	/// <summary>Keeps its values in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> Values => s_Values ??= Read();
		static Dictionary<string, string> Read()
		{
			var d = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (var line in File.ReadAllLines(FilePath))
				{
					int i = line.IndexOf('\t');
					if (i > 0) d[Encoding.UTF8.GetString(Convert.FromBase64String(line.Substring(0, i)))] = Encoding.UTF8.GetString(Convert.FromBase64String(line.Substring(i + 1)));
				}
			return d;
		}
		internal static void Reload() => s_Values = null;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static string GetString(string key, string def = "") => Values.TryGetValue(key, out var v) ? v : def;
		public static void SetString(string key, string value) => Values[key] = value;
		/// <summary>
		/// Values are stored as untyped text, so GetInt reads a number saved with SetString; Unity
		/// keeps strings, ints and floats apart.
		/// </summary>
		public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : def;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static float GetFloat(string key, float def = 0) => Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : def;
		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void DeleteAll() => Values.Clear();
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Key)) + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Value))));
		}
	}

	/// <summary>The asset database: what the host put in under a path. Art that was not put in comes
	/// back as a blank placeholder named after its file (the path's last part); anything else not put in comes back null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		public static void Add(string path, Object asset)
		{
			s_Assets[path] = asset;
			if (asset is GameObject go) foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.m_IsAsset = true;
		}
		internal static void Clear() => s_Assets.Clear();
		public static Object Load(string path) => s_Assets.TryGetValue(path, out var o) ? o : null;
		public static Object Load(string path, Type type)
		{
			if (s_Assets.TryGetValue(path, out var o)) return type.IsInstanceOfType(o) ? o : null;
			return Placeholder(path.Substring(path.LastIndexOf('/') + 1), type);   // named after its file, as Unity names an asset
		}
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		internal static Object Placeholder(string name, Type type)
		{
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), Vector2.zero, name);
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(64, 64) { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			return null;
		}
	}

	public static class Caching
	{
		/// <summary>
		/// Reports success without removing anything.
		/// </summary>
		public static bool CleanCache() => true;
	}

	/// <summary>An HTTP request: POST with a form, GET without; done on a worker, read by the frame loop.</summary>
	public class WWW : IDisposable
	{
		static int s_Pending;
		/// <summary>Requests still on the way.</summary>
		public static int Pending => s_Pending;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		public string url { get; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			System.Threading.Interlocked.Increment(ref s_Pending);
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					using var client = NewClient();
					var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) { m_Error = e.Message; }
				m_Done = true;
				System.Threading.Interlocked.Decrement(ref s_Pending);
			});
		}
		// follows the standard http_proxy setting, read at each request
		static HttpClient NewClient()
		{
			var handler = new HttpClientHandler();
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			if (!string.IsNullOrEmpty(proxy)) { handler.Proxy = new WebProxy(proxy); handler.UseProxy = true; }
			else handler.UseProxy = false;
			return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
		}
		public bool isDone => m_Done;
		/// <summary>
		/// Progress jumps from 0 to 1 in this stub; Unity reports the fraction received.
		/// </summary>
		public float progress => m_Done ? 1f : 0f;
		public string error => m_Done ? m_Error : null;
		public byte[] bytes => m_Done ? m_Bytes : new byte[0];
		public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";
		public AssetBundle assetBundle => m_Done && m_Error == null ? AssetBundle.FromBytes(m_Bytes, url) : null;
		/// <summary>
		/// Dispose does nothing here, so the request runs to its end; in Unity it aborts the
		/// request.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>A bundle as the stand-in asset host serves it: the names of its assets, one a line.
	/// Each named asset loads as a blank placeholder (art is not part of the project).</summary>
	public class AssetBundle : Object
	{
		List<string> m_Names;
		internal static AssetBundle FromBytes(byte[] bytes, string url)
		{
			var names = Encoding.UTF8.GetString(bytes).Split('\n').Select(l => l.Trim('\r')).Where(l => l.Length > 0).ToList();
			return new AssetBundle { m_Names = names, name = url.Substring(url.LastIndexOf('/') + 1) };
		}
		public string[] GetAllAssetNames() => m_Names.ToArray();
		public bool Contains(string name) => m_Names.Contains(name);
		public Object LoadAsset(string name, Type type)
		{
			if (type == typeof(AssetBundleManifest)) return name == "AssetBundleManifest" ? new AssetBundleManifest(m_Names) { name = name } : null;
			return m_Names.Contains(name) ? Resources.Placeholder(name, type) : null;
		}
		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest { asset = LoadAsset(name, type) };
		/// <summary>
		/// Empty: nothing is released in this stub.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}
	public class AssetBundleRequest : CustomYieldInstruction
	{
		public Object asset { get; internal set; }
		/// <summary>
		/// Loading happens at once in LoadAssetAsync, so the request is already done when it is
		/// returned.
		/// </summary>
		public bool isDone => true;
		public float progress => 1f;
		public override bool keepWaiting => false;
	}
	public class AssetBundleManifest : Object
	{
		readonly string[] m_Bundles;
		internal AssetBundleManifest(IEnumerable<string> bundles) { m_Bundles = bundles.ToArray(); }
		public string[] GetAllAssetBundles() => m_Bundles;
		/// <summary>
		/// This stub reports no dependencies and an empty hash for every bundle.
		/// </summary>
		public string[] GetAllDependencies(string assetBundleName) => new string[0];
		public Hash128 GetAssetBundleHash(string assetBundleName) => new Hash128();
	}
	public struct Hash128 { }

	public enum AndroidActivityIndicatorStyle { DontShow, Large, InversedLarge, Small, InversedSmall }
	/// <summary>The phone's activity indicator: nothing to show here.</summary>
	public static class Handheld
	{
		/// <summary>
		/// Empty bodies: no indicator is shown.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	/// <summary>The phone's Java bridge: each call is logged and answers a plain value.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_Class;
		public AndroidJavaObject(string className, params object[] args) { m_Class = className; Debug.Log("Android new " + className + "(" + string.Join(", ", args) + ")"); }
		protected void Note(string what, string member, object[] args) => Debug.Log("Android " + m_Class + "." + what + " " + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
		public void Call(string methodName, params object[] args) => Note("Call", methodName, args);
		public T Call<T>(string methodName, params object[] args) { Note("Call", methodName, args); return Plain<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) => Note("CallStatic", methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) { Note("CallStatic", methodName, args); return Plain<T>(methodName); }
		public T Get<T>(string fieldName) { Note("Get", fieldName, null); return Plain<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { Note("GetStatic", fieldName, null); return Plain<T>(fieldName); }
		public void SetStatic<T>(string fieldName, T value) => Note("SetStatic", fieldName, new object[] { value });
		static T Plain<T>(string member) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public string name { get; internal set; }
		public GameObject[] GetRootGameObjects() => Engine.Roots().ToArray();
	}
	/// <summary>Loads a scene at the end of the frame: the roots not kept by DontDestroyOnLoad go, then
	/// sceneLoaded is raised, where the host puts in that scene's objects.</summary>
	public static class SceneManager
	{
		static Scene s_Active;
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => s_Active;
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
		/// <summary>
		/// The index is passed on as a scene name, while Unity picks the scene by its build index.
		/// </summary>
		public static void LoadScene(int index) => Engine.RequestScene(index.ToString());
		internal static void Loaded(string name)
		{
			s_Active = new Scene { name = name };
			sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
		}
		internal static void Reset() { s_Active = new Scene { name = "" }; sceneLoaded = null; }
	}
}
