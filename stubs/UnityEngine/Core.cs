// Stand-in for the engine's Time, Random, Debug, Application and PlayerPrefs (the engine is not here):
// time advances by a fixed step per frame, Random is seeded, Debug writes to the console, PlayerPrefs
// are kept in a file under persistentDataPath (which the host sets).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static float s_DeltaTime;
		internal static float s_UnscaledTime;
		internal static float s_UnscaledDeltaTime;
		internal static float s_FixedTime;
		internal static float s_FixedAccumulator;
		internal static float s_LevelLoadTime;
		internal static bool s_InFixed;
		internal static int s_FrameCount;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		/// <summary>
		/// Unity uses a nonzero captureFramerate to fix the frame step; BeginFrame here takes its
		/// step from its argument and never consults this field.
		/// </summary>
		public static int captureFramerate;

		public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float fixedTime { get { return s_FixedTime; } }
		public static float fixedUnscaledDeltaTime { get { return timeScale > 0f ? fixedDeltaTime / timeScale : fixedDeltaTime; } }
		/// <summary>
		/// Unity smooths this value over recent frames; this stub returns the raw scaled frame
		/// delta.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Unity reads the real clock here; this stub returns the sum of the unscaled frame steps,
		/// so it advances only when frames are run.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static bool inFixedTimeStep { get { return s_InFixed; } }

		internal static void BeginFrame(float step)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = step;
			s_UnscaledTime += step;
			s_DeltaTime = Math.Min(step, maximumDeltaTime) * timeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_FixedTime = s_FixedAccumulator = s_LevelLoadTime = 0f;
			s_FrameCount = 0;
			s_InFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Random
	{
		// xorshift128, seeded the way the engine seeds it
		static uint s0, s1, s2, s3;

		static Random() { InitState(Environment.TickCount); }

		[Serializable]
		public struct State
		{
			internal uint s0, s1, s2, s3;
		}

		public static void InitState(int seed)
		{
			unchecked
			{
				s0 = (uint)seed;
				s1 = s0 * 1812433253u + 1u;
				s2 = s1 * 1812433253u + 1u;
				s3 = s2 * 1812433253u + 1u;
			}
		}

		public static State state
		{
			get { return new State { s0 = s0, s1 = s1, s2 = s2, s3 = s3 }; }
			set { s0 = value.s0; s1 = value.s1; s2 = value.s2; s3 = value.s3; }
		}

		static uint Next()
		{
			unchecked
			{
				uint t = s0 ^ (s0 << 11);
				s0 = s1; s1 = s2; s2 = s3;
				s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
				return s3;
			}
		}

		// in [0, 1], both ends included
		public static float value { get { return (Next() & 0x7FFFFF) / 8388607f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded (when max > min)
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (max > min) return min + (int)(Next() % (uint)(max - min));
			return min - (int)(Next() % (uint)(min - max));
		}

		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = Range(0f, Mathf.PI * 2f);
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float a = Range(0f, Mathf.PI * 2f);
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}

		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }

		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }

		public static Color ColorHSV() { return new Color(value, value, value, 1f); }
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		/// <summary>
		/// Unity reports true in the editor and in development builds; this stub always reports
		/// false.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		/// <summary>
		/// The context object is ignored here, where Unity uses it to point at the object in the
		/// editor. Listeners of logMessageReceived get an empty stack trace, or the message again
		/// for an exception, where Unity passes the actual stack trace.
		/// </summary>
		static void Write(LogType type, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : (type == LogType.Warning ? "Warning: " : (type == LogType.Exception ? "Exception: " : "Error: "));
			Console.WriteLine(prefix + text);
			Application.RaiseLog(text, type == LogType.Exception ? text : "", type);
		}

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception, null); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception, context); }
		public static void LogAssertion(object message) { Write(LogType.Assert, message, null); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }

		// no renderer: lines are not drawn
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		/// <summary>
		/// Unity pauses the editor here; this stub does nothing.
		/// </summary>
		public static void Break() { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		WSAPlayerARM = 20,
		PS4 = 25,
		XboxOne = 27,
		tvOS = 31,
		Switch = 32,
		Stadia = 34,
		GameCoreXboxSeries = 36,
		GameCoreXboxOne = 37,
		PS5 = 38
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		static string s_PersistentDataPath;

		/// <summary>A folder on disk; the host sets it (default: "PersistentData" beside the program).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null) s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; PlayerPrefs.s_Loaded = null; }
		}

		public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isConsolePlatform { get { return false; } }
		public static bool isFocused { get { return true; } }
		public static string version { get; set; } = "1.0";
		public static string unityVersion { get { return "2019.4"; } }
		public static string productName { get; set; } = "";
		public static string companyName { get; set; } = "";
		public static string identifier { get; set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>
		/// Unity reports the device's actual network state; this stub always reports no network.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		/// <summary>Set by Quit(); the host stops running frames when it sees it.</summary>
		public static bool isQuitting { get; private set; }

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event Action quitting;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type);
		}

		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			Engine.SendToAll("OnApplicationQuit");
			if (quitting != null) quitting();
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The exit code is ignored here, while Unity passes it on as the process exit code where
		/// the platform supports it.
		/// </summary>
		public static void Quit(int exitCode) { Quit(); }

		// no browser: the request is logged
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_Loaded;
		static string s_File;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_Loaded == null) Load();
				return s_Loaded;
			}
		}

		static void Load()
		{
			s_Loaded = new Dictionary<string, object>();
			s_File = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if (!File.Exists(s_File)) return;
			foreach (string line in File.ReadAllLines(s_File))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]);
				string v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") { int i; if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_Loaded[key] = i; }
				else if (p[0] == "f") { float f; if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_Loaded[key] = f; }
				else s_Loaded[key] = v;
			}
		}

		public static void Save()
		{
			if (s_Loaded == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_Loaded)
			{
				string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, sb.ToString());
		}

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}
}
