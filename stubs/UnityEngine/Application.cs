// Stand-in for the Unity engine: Application, Time, Screen, Debug, SystemInfo, QualitySettings, Handheld.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { Chinese = 6, English = 10, Thai = 36, Unknown = 43 }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		public static RuntimePlatform platform =>
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
			RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(EngineHost.DataPath); return EngineHost.DataPath; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
					case "th": return SystemLanguage.Thai;
					// Any other language gives Unknown, where Unity names several dozen languages.
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel(string name) => PlayerLoop.RequestLevel(name, null);

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			PlayerLoop.RequestLevel(name, op);
			return op;
		}

		/// <summary>
		/// Only logs the address; Unity opens it with the system's default handler.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		// Within a frame the quit happens when the frame ends, as in Unity.
		public static void Quit()
		{
			if (PlayerLoop.inFrame) PlayerLoop.quitPending = true;
			else QuitNow();
		}

		internal static void QuitNow()
		{
			PlayerLoop.SendAll("OnApplicationQuit");
			PlayerPrefs.Save();
			Environment.Exit(0);
		}
	}

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float m_time, m_delta, m_last;
		internal static bool inFixed;

		public static float time => inFixed ? fixedTime : m_time;
		public static float deltaTime => inFixed ? fixedDeltaTime : m_delta;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		const float maximumDeltaTime = 1f / 3f;

		internal static void Advance()
		{
			float now = realtimeSinceStartup;
			m_delta = Math.Min(now - m_last, maximumDeltaTime) * timeScale;
			m_last = now;
			m_time += m_delta;
			frameCount++;
		}
	}

	public static class Screen
	{
		public static int width => EngineHost.screenWidth;
		public static int height => EngineHost.screenHeight;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }

		// The window is the host's: the size stays what EngineHost.SetScreen gave.
		public static void SetResolution(int width, int height, bool fullscreen) { fullScreen = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { fullScreen = fullscreen; }
	}

	public static class Debug
	{
		public static void Log(object message) => Write(LogType.Log, message, "");
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Write(LogType.Warning, message, "");
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Write(LogType.Error, message, Environment.StackTrace);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e) => Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", e.ToString());

		static bool inCallback;

		static void Write(LogType type, object message, string stack, string text = null)
		{
			string msg = message?.ToString() ?? "Null";
			Console.Error.WriteLine(text ?? msg);
			if (inCallback) return;
			inCallback = true;
			try { Application.logCallback?.Invoke(msg, stack, type); }
			catch (Exception e) { Console.Error.WriteLine(e); }
			finally { inCallback = false; }
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed answers, where Unity reports the machine's real model and shadow support.
		/// </summary>
		public static string deviceModel => "PC";
		public static string deviceName => Environment.MachineName;
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string operatingSystem => RuntimeInformation.OSDescription;
		public static string graphicsDeviceName => "Null Device";
		public static bool supportsShadows => false;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
		/// <summary>
		/// Does nothing; Unity switches to the quality level at that index.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class Handheld
	{
		public static void ClearShaderCache() { }
	}
}
