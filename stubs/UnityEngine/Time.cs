// Stand-in for the engine's Time, PlayerPrefs and Application. Engine advances Time; PlayerPrefs
// is kept in memory; LoadLevel is carried out by Engine at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name){
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url){
			Console.WriteLine("OpenURL " + url);
		}
	}
}
