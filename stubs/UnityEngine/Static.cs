// Stand-in for the Unity engine's static services (Input, Time, Debug, Resources, Application, PlayerPrefs,
// Screen), with only the members that the game's scripts call. Input is set by whoever drives the player loop,
// the log goes to the console, and missing art loads as a blank placeholder sprite named by its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode {
		None, Escape
	}

	public static class Input {
		public static Vector3 mousePosition;
		// set for one frame by the example or a test, cleared by the player loop after it
		public static bool mouseButtonDown;
		public static bool mouseButtonUp;
		public static KeyCode keyDown;

		public static bool GetMouseButtonDown (int button) {
			return mouseButtonDown;
		}

		public static bool GetMouseButtonUp (int button) {
			return mouseButtonUp;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keyDown == key;
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		public static Object Load (string path, Type type) {
			Sprite placeholder = new Sprite();
			placeholder.name = path;
			return placeholder;
		}

		public static void UnloadUnusedAssets () {
		}
	}

	public class AsyncOperation {
		public bool isDone;
	}

	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			PlayerLoop.nextScene = name;
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			LoadLevel(name);
			PlayerLoop.nextSceneLoad = new AsyncOperation();
			return PlayerLoop.nextSceneLoad;
		}

		public static void Quit () {
			PlayerLoop.quit = true;
		}

		public static void OpenURL (string url) {
			Debug.Log("OpenURL: " + url);
		}
	}

	// kept in the user's application-data folder, one "key=value" line a key
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;

		private static string path {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SillySausage", "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> prefs () {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(path)) {
					foreach (string line in File.ReadAllLines(path)) {
						int split = line.IndexOf('=');
						if (split > 0) values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
					}
				}
			}
			return values;
		}

		public static int GetInt (string key) {
			string value;
			return prefs().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static string GetString (string key) {
			string value;
			return prefs().TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt (string key, int value) {
			prefs()[key] = value.ToString();
		}

		public static void SetString (string key, string value) {
			prefs()[key] = value;
		}

		public static bool HasKey (string key) {
			return prefs().ContainsKey(key);
		}

		public static void DeleteAll () {
			prefs().Clear();
		}

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs()) lines.Add(pair.Key + "=" + pair.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, lines);
		}
	}
}
