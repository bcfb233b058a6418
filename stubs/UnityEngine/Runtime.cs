// Stand-ins for Unity's Time, Input, Debug, Application, PlayerPrefs and WWW (the Unity engine is not
// rebuilt here). The clock is the Engine's fixed-step game time; keys come from the host's typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * s_TimeScale;
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
		}

		internal static void Reset() { s_TimeScale = 1f; deltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; }
	}

	// No touch screen and no mouse here; keys are pressed by the host ("key Escape" is the back key).
	public static class Input
	{
		static readonly List<KeyCode> s_Pressed = new List<KeyCode>(), s_Down = new List<KeyCode>(), s_Up = new List<KeyCode>();

		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		// The key goes down in the next frame and up in the one after.
		public static void PressKey(KeyCode key) { s_Pressed.Add(key); }

		internal static void NextFrame()
		{
			s_Up.Clear();
			s_Up.AddRange(s_Down);
			s_Down.Clear();
			s_Down.AddRange(s_Pressed);
			s_Pressed.Clear();
		}

		internal static void Reset() { s_Pressed.Clear(); s_Down.Clear(); s_Up.Clear(); }
	}

	// One line each: messages on standard output would mix with the screen, so all go to standard error.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		// This is an Android game: off Android its own code grants every purchase at once.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		// Level scenes are engine scenes that are not written here, so a loaded level is empty.
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Engine.Post(() => { Engine.UnloadScene(); loadedLevelName = levelName; op.isDone = true; });
			return op;
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.HasQuit = true;
		}
	}

	// Kept in a plain text file, one "type key value" line each; the PLAYERPREFS_FILE setting names it.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;

		public static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] f = line.Split('\t');
						if (f.Length < 3) continue;
						string value = Unescape(f[2]);
						s_Values[Unescape(f[1])] = f[0] == "int" ? (object)int.Parse(value) : f[0] == "float" ? (object)float.Parse(value, CultureInfo.InvariantCulture) : value;
					}
				return s_Values;
			}
		}

		internal static void Reload() { s_Values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			var text = new StringBuilder();
			foreach (var pair in Values)
			{
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			var text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 'n' ? '\n' : c == 't' ? '\t' : c; }
				text.Append(c);
			}
			return text.ToString();
		}
	}

	// Reads a local file, with or without file://, at once; yielding it waits one frame.
	public sealed class WWW : IDisposable
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			try { text = File.ReadAllText(url.StartsWith("file://") ? url.Substring(7) : url); }
			catch (Exception e) { error = e.Message; }
		}

		public void Dispose() { }
	}
}
