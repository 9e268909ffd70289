// Stand-in for the engine's Application, Screen, PlayerPrefs and Input. Settings come from
// environment variables: UNITY_PREFS_FILE, UNITY_DATA_PATH, LANG (LC_ALL, LC_MESSAGES).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevel(name, true); }
		public static void Quit() { Engine.Quit(); }
		/// <summary>
		/// This stub only prints the URL, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		// The language of the locale setting, by its English name; C or POSIX is English.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string locale = Engine.Setting("LC_ALL", Engine.Setting("LC_MESSAGES", Engine.Setting("LANG", "C")));
				string code = locale.Split('_', '.', '-')[0];
				if (code == "C" || code == "POSIX") return SystemLanguage.English;
				SystemLanguage result;
				try { return Enum.TryParse(new CultureInfo(code).EnglishName.Split(' ')[0], out result) ? result : SystemLanguage.Unknown; }
				catch (CultureNotFoundException) { return SystemLanguage.Unknown; }
			}
		}

		// The project's root unless set: the folder that holds Assembly-CSharp.csproj.
		public static string dataPath
		{
			get
			{
				string set = Engine.Setting("UNITY_DATA_PATH", null);
				if (set != null) return set;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) return d.FullName;
				return Directory.GetCurrentDirectory();
			}
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain fields starting at 960 by 640, unlike Unity, where they report the real
		/// window size.
		/// </summary>
		public static int width = 960, height = 640;
		/// <summary>
		/// The fullscreen argument is ignored here, whereas Unity also switches full-screen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	// Kept in a plain text file, one "int|string TAB key TAB value" a line, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string file;

		static string Path { get { return Engine.Setting("UNITY_PREFS_FILE", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-playerprefs.txt")); } }

		internal static void Reload() { data = null; }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null && file == Path) return data;
				file = Path;
				data = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string value = Unescape(p[2]);
						data[Unescape(p[1])] = p[0] == "int" ? (object)int.Parse(value, CultureInfo.InvariantCulture) : value;
					}
				return data;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Set(string key, object value)
		{
			Data[key] = value;
			// Every change rewrites the file at once, unlike Unity, which writes preferences to
			// disk on Save or on quitting.
			File.WriteAllLines(file, data.Select(p => (p.Value is int ? "int" : "string") + "\t" + Escape(p.Key) + "\t" + Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteAll() { Data.Clear(); File.Delete(file); }
		public static IEnumerable<KeyValuePair<string, object>> All() { return Data; }
	}

	// Holds whatever the host last set: axes, buttons and keys by name, and touches.
	public static class Input
	{
		static readonly Dictionary<string, float> values = new Dictionary<string, float>();
		static readonly HashSet<string> pressed = new HashSet<string>();
		static readonly List<Touch> touches = new List<Touch>();

		internal static void Clear() { values.Clear(); pressed.Clear(); touches.Clear(); }
		internal static void EndFrame() { pressed.Clear(); }

		internal static void Set(string name, float value)
		{
			float old;
			values.TryGetValue(name, out old);
			if (old == 0 && value != 0) pressed.Add(name);
			values[name] = value;
		}
		internal static void SetTouch(int finger, TouchPhase? phase, Vector2 position)
		{
			touches.RemoveAll(t => t.fingerId == finger);
			if (phase.HasValue) touches.Add(new Touch { fingerId = finger, phase = phase.Value, position = position });
		}

		/// <summary>
		/// An unknown name gives 0 here, and values come back unsmoothed, unlike Unity, which
		/// throws for an axis that is not set up and smooths GetAxis.
		/// </summary>
		public static float GetAxis(string name) { float v; return values.TryGetValue(name, out v) ? v : 0; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetButton(string name) { return GetAxis(name) != 0; }
		public static bool GetButtonDown(string name) { return pressed.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetAxis(key.ToString()) != 0; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Space = 32, LeftShift = 304, RightShift = 303 }
}
