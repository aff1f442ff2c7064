// Stand-in for Unity's Time, Application, Screen, SystemInfo and Debug (not Unity). Time follows Engine.Step;
// Debug writes to the console; Application.persistentDataPath lives in Engine.DataFolder.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Moves only when Engine steps the clock, so it stays fixed within a frame; in Unity it is
		/// wall-clock time and grows between two reads in one frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			// No cap is applied, unlike Unity, which clamps deltaTime to Time.maximumDeltaTime.
			deltaTime = dt * scale;
			time += deltaTime;
			unscaledTime += dt;
			frameCount++;
		}
		internal static void ResetTime() { scale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; frameCount = 0; fixedDeltaTime = 0.02f; }
	}

	public static class Application
	{
		public static string persistentDataPath { get { string p = Path.Combine(Engine.DataFolder, "persistent"); Directory.CreateDirectory(p); return p; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string identifier { get { return "app"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isFocused { get { return true; } }
		public static string installerName { get { return "com.android.vending"; } }
		public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Store; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>
		/// Nothing is opened: the URL is stored and logged, while Unity hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedURL = url; Debug.Log("Application.OpenURL: " + url); }
		/// Quit only records the request (Engine.QuitRequested); the host decides what to do.
		public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ApplicationInstallMode { Unknown, Store, DeveloperBuild, Adhoc, Enterprise, Editor }
	public enum SystemLanguage { Arabic = 1, English = 10 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values, unlike Unity, where they follow the actual window or display.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static float dpi { get { return 326f; } }
		public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		// Android's form, which ServerDataHandler.GetAPILevel parses; below API 23 permissions are granted at install.
		public static string operatingSystem { get { return "Android OS 5.1 / API-22 (stand-in)"; } }
		/// Stable for one data folder: a hash of its path.
		public static string deviceUniqueIdentifier
		{
			get
			{
				using (var md5 = System.Security.Cryptography.MD5.Create())
					return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Engine.DataFolder))).Replace("-", "").ToLowerInvariant();
			}
		}
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		class Logger : ILogger { public bool logEnabled { get; set; } = true; }
		static readonly Logger logger = new Logger();
		public static ILogger unityLogger { get { return logger; } }

		static void Write(string kind, object message)
		{
			if (!logger.logEnabled) return;
			string s = message == null ? "Null" : message.ToString();
			if (kind == null) Console.Out.WriteLine(s); else Console.Error.WriteLine(kind + s);
		}
		public static void Log(object message) { Write(null, message); }
		public static void Log(object message, Object context) { Write(null, message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
	}
}
