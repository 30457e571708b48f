// Stand-in for the Unity engine's player loop and settings (UnityEngine), not the engine: the
// frame loop, coroutines, scene loading, device values and the Android host, plus the small Host
// API that the Player and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the scene registry, the frame loop, scheduled host events
	/// (what the scenes' animation events and the player's input would do) and pause.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> events = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static AsyncOperation loading;
		static string loadingScene;
		static float loadStep;
		static bool fresh;
		static double lastFrame;

		/// <summary>
		/// Scene builders by name.
		/// </summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static string scene;

		public static bool quit;

		/// <summary>
		/// Called before a scene's objects are dropped.
		/// </summary>
		public static Action beforeSceneChange;

		[ModuleInitializer]
		internal static void Init()
		{
			Reset();
		}

		/// <summary>
		/// Drops every object, coroutine and event, and sets every device value back to its default.
		/// </summary>
		public static void Reset()
		{
			Drop();
			quit = false;
			scene = null;
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Setting("UNITY_PLATFORM", "LinuxPlayer"));
			Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Setting("UNITY_LANGUAGE", "English"));
			Application.persistentDataPath = Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"));
			Directory.CreateDirectory(Application.persistentDataPath);
			Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
			Application.targetFrameRate = -1;
			Screen.width = 1920;
			Screen.height = 1080;
			Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Input.Reset();
			PlayerPrefs.prefs.Clear();
			QualitySettings.names = new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic", "Garden" };
			QualitySettings.level = 0;
			SystemInfo.supportsShadows = true;
			SystemInfo.graphicsShaderLevel = 50;
			SystemInfo.graphicsMemorySize = 1024;
			SystemInfo.graphicsDeviceVendor = "Stand-in";
			SystemInfo.graphicsDeviceName = "Stand-in renderer";
			SystemInfo.graphicsDeviceVersion = "OpenGL 4.5 (stand-in renderer)";
			SystemInfo.graphicsDeviceType = GraphicsDeviceType.OpenGLCore;
			SystemInfo.deviceModel = "PC";
			SystemInfo.deviceName = Environment.MachineName;
			SystemInfo.deviceType = DeviceType.Desktop;
			SystemInfo.deviceUniqueIdentifier = Environment.MachineName;
			SystemInfo.processorType = RuntimeInformation.ProcessArchitecture.ToString();
			SystemInfo.processorCount = Environment.ProcessorCount;
			SystemInfo.systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
			SystemInfo.operatingSystem = RuntimeInformation.OSDescription;
		}

		internal static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		/// <summary>
		/// Replaces the current scene's objects with those the scene's builder makes.
		/// </summary>
		public static void LoadScene(string name)
		{
			if (beforeSceneChange != null && scene != null)
			{
				beforeSceneChange();
			}
			Drop();
			scene = name;
			fresh = true;
			Debug.Log("Scene " + name);
			scenes[name]();
		}

		/// <summary>
		/// Destroys every object and its components, and drops every coroutine and event.
		/// </summary>
		static void Drop()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			coroutines.Clear();
			events.Clear();
			loading = null;
		}

		internal static AsyncOperation RequestLoad(string name, float step)
		{
			loading = new AsyncOperation();
			loadingScene = name;
			loadStep = step;
			return loading;
		}

		/// <summary>
		/// Runs the action once the game time has moved on by that many seconds.
		/// </summary>
		public static void Schedule(float seconds, Action action)
		{
			events.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
			{
				Call(mb, "OnApplicationPause", paused);
			}
		}

		/// <summary>
		/// Frames until Quit, or until nothing is left to wait for.
		/// </summary>
		public static void Run()
		{
			do
			{
				Frame();
			} while (!quit && (fresh || loading != null || events.Count > 0 || coroutines.Count > 0));
		}

		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			double period = Application.targetFrameRate > 0 ? 1.0 / Application.targetFrameRate : Time.fixedDeltaTime;
			if (Application.targetFrameRate > 0 && Time.frameCount > 0)
			{
				// Sleeps a millisecond at a time while more than two are left, then yields until the
				// frame is due.
				while (now < lastFrame + period)
				{
					Thread.Sleep(lastFrame + period - now > 0.002 ? 1 : 0);
					now = clock.Elapsed.TotalSeconds;
				}
			}
			Time.deltaTime = (float)(Time.frameCount == 0 ? period : now - lastFrame) * Time.timeScale;
			lastFrame = now;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			fresh = false;

			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.started && mb.isActiveAndEnabled)
				{
					Call(mb, "Update");
				}
			}
			Resume(false);
			foreach (KeyValuePair<float, Action> e in events.ToArray())
			{
				if (e.Key <= Time.time)
				{
					events.Remove(e);
					e.Value();
				}
			}
			Resume(true);
			coroutines.RemoveAll(c => c.done);
			if (loading != null)
			{
				loading.progress = Math.Min(1f, loading.progress + loadStep);
				if (loading.progress >= 1f)
				{
					loading.isDone = true;
					LoadScene(loadingScene);
				}
			}
		}

		/// <summary>
		/// Resumes, once each, the coroutines whose wait is over: at the end of the frame those
		/// waiting for it, otherwise the others.
		/// </summary>
		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (!c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
				}
				else if (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c))
				{
					Step(c);
				}
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForEndOfFrame)
			{
				return false;
			}
			if (c.wait is AsyncOperation)
			{
				return ((AsyncOperation)c.wait).isDone;
			}
			if (c.wait is Coroutine)
			{
				return ((Coroutine)c.wait).done;
			}
			return c.frame < Time.frameCount && Time.time >= c.until;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>
		/// Runs the coroutine to its next wait; a nested IEnumerator runs inside it, and an
		/// exception is logged and ends the coroutine.
		/// </summary>
		static void Step(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.stack.Peek();
				try
				{
					if (!top.MoveNext())
					{
						c.stack.Pop();
						c.done = c.stack.Count == 0;
						if (c.done)
						{
							return;
						}
						continue;
					}
				}
				catch (Exception e)
				{
					Debug.LogError(e.InnerException ?? e);
					c.done = true;
					return;
				}
				if (top.Current is IEnumerator)
				{
					c.stack.Push((IEnumerator)top.Current);
					continue;
				}
				c.wait = top.Current;
				c.frame = Time.frameCount;
				c.until = c.wait is WaitForSeconds ? Time.time + ((WaitForSeconds)c.wait).seconds : 0f;
				return;
			}
		}

		/// <summary>
		/// Calls the component's method of that name, if it has one; an exception is logged.
		/// </summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			Type t = c.GetType();
			string key = t.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				methods[key] = m;
			}
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	public class WaitForFixedUpdate
	{
	}

	public class AsyncOperation
	{
		public float progress;

		public bool isDone;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale;
		public static float fixedDeltaTime;
		public static int frameCount;
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		OSXPlayer,
		LinuxPlayer,
		Android,
		IPhonePlayer,
		WSAPlayerX64
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		German,
		Japanese,
		ChineseSimplified,
		ChineseTraditional,
		Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		public static string persistentDataPath;
		public static string streamingAssetsPath;
		public static int targetFrameRate;

		/// <summary>
		/// The scene replaces the current one at the end of the frame in which progress reaches 1.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Host.RequestLoad(name, 0.25f);
		}

		public static void LoadLevel(string name)
		{
			Host.RequestLoad(name, 1f);
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static int sleepTimeout;

		/// <summary>
		/// The display's own size.
		/// </summary>
		public static Resolution currentResolution;

		/// <summary>
		/// 0 x 0 keeps the display's size.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			bool display = width == 0 && height == 0;
			Screen.width = display ? currentResolution.width : width;
			Screen.height = display ? currentResolution.height : height;
		}
	}

	public static class QualitySettings
	{
		public static string[] names;
		internal static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}

		public static int GetQualityLevel()
		{
			return level;
		}
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public enum GraphicsDeviceType
	{
		OpenGLES2,
		OpenGLES3,
		OpenGLCore,
		Vulkan,
		Direct3D11
	}

	public static class SystemInfo
	{
		public static bool supportsShadows;
		public static int graphicsShaderLevel;
		public static int graphicsMemorySize;
		public static string graphicsDeviceVendor;
		public static string graphicsDeviceName;
		public static string graphicsDeviceVersion;
		public static GraphicsDeviceType graphicsDeviceType;
		public static string deviceModel;
		public static string deviceName;
		public static DeviceType deviceType;
		public static string deviceUniqueIdentifier;
		public static string processorType;
		public static int processorCount;
		public static int systemMemorySize;
		public static string operatingSystem;
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			object v;
			return prefs.TryGetValue(key, out v) ? (string)v : string.Empty;
		}

		public static void Save()
		{
		}
	}

	public enum KeyCode
	{
		A,
		C,
		D,
		S,
		W,
		Escape
	}

	/// <summary>
	/// Set by the host: keys, mouse buttons, touches and axes.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] mouse = new bool[3];

		public static int touchCount;

		internal static void Reset()
		{
			keys.Clear();
			downFrame.Clear();
			axes.Clear();
			Array.Clear(mouse, 0, mouse.Length);
			touchCount = 0;
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// <summary>
		/// True only in the frame after the host put the key down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return downFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		public static bool GetMouseButton(int button) { return mouse[button]; }

		public static float GetAxisRaw(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && keys.Add(key))
			{
				downFrame[key] = Time.frameCount + 1;
			}
			else if (!down)
			{
				keys.Remove(key);
			}
		}

		public static void SetMouseButton(int button, bool down) { mouse[button] = down; }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace()
		{
			return Environment.StackTrace;
		}
	}

	/// <summary>
	/// Reaches the Android host: the activity of com.unity3d.player.UnityPlayer answers from the
	/// settings ANDROID_LOAD_TYPE, ANDROID_SCORE_PATH and ANDROID_RENDER_TYPE and prints the
	/// messages it is sent.
	/// </summary>
	public class AndroidJavaObject
	{
		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Convert.ChangeType(Activity(methodName, args), typeof(T));
		}

		public void Call(string methodName, params object[] args)
		{
			Activity(methodName, args);
		}

		static object Activity(string methodName, object[] args)
		{
			switch (methodName)
			{
			case "getLoadType":
				return int.Parse(Host.Setting("ANDROID_LOAD_TYPE", "1"));
			case "getScorePath":
				return Host.Setting("ANDROID_SCORE_PATH", string.Empty);
			case "getRenderType":
				return int.Parse(Host.Setting("ANDROID_RENDER_TYPE", "0"));
			case "SendUnityMessage":
			case "ImageProcessing1":
			case "ImageProcessing2":
			case "FinishUnity":
				Console.WriteLine("Android host " + methodName + "(" + string.Join(", ", args) + ")");
				return 0;
			}
			throw new InvalidOperationException("No Java method " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject();
			}
			throw new InvalidOperationException("No Java field " + className + "." + fieldName);
		}
	}
}
