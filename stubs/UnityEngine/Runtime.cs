// Stand-in for the Unity engine: Input, Time, Screen, Application, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Only these five keys exist, unlike Unity's full KeyCode list, so Player.run reports any
	/// other key name as unknown.
	/// </summary>
	public enum KeyCode { None, E, R, W, Escape }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/** Set by the player each frame */
	public static class Input {
		static Vector3 mouse;
		static bool mouse_down, mouse_up;
		static KeyCode? key_down;
		static Touch[] touches;

		internal static void set(Vector3 position, bool down, bool up, KeyCode? key, Touch[] frame_touches) {
			mouse = position;
			mouse_down = down;
			mouse_up = up;
			key_down = key;
			touches = frame_touches;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouse_up; }
		/// <summary>
		/// Same as GetKeyDown here: true only in the frame a key command steps, while Unity's
		/// GetKey stays true as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return key_down == key; }
		public static bool GetKeyDown(KeyCode key) { return key_down == key; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Time {
		public static float time { get { return (float)Engine.clock; } }
		/// <summary>
		/// Fixed at 1/30 s, the frame length the player steps with, while Unity measures each real
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application {
		/** Set by the player: where settings and photos are kept */
		public static string persistentDataPath = Path.GetTempPath();
		public static bool quit_requested;

		public static void Quit() {
			quit_requested = true;
			PlayerPrefs.Save();
			Engine.print("quit");
		}
	}

	/** Kept in a file under Application.persistentDataPath */
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> prefs() {
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (!File.Exists(file)) return values;
			foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t'))) {
				if (line[1] == "int") values[line[0]] = int.Parse(line[2], CultureInfo.InvariantCulture);
				else if (line[1] == "float") values[line[0]] = float.Parse(line[2], CultureInfo.InvariantCulture);
				else values[line[0]] = line[2];
			}
			return values;
		}

		/** Read again from the file on the next use */
		internal static void forget() {
			values = null;
		}

		public static string GetString(string key, string defaultValue = "") { object v; return prefs().TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs().TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return prefs().TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetString(string key, string value) { prefs()[key] = value; }
		public static void SetInt(string key, int value) { prefs()[key] = value; }
		public static void SetFloat(string key, float value) { prefs()[key] = value; }

		public static void Save() {
			if (values == null) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Resources {
		/** The file Assets/Resources/<path>.* shipped beside the game, as an AudioClip named after it */
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new AudioClip(Path.GetFileName(path), AudioClip.wav_length(file));
		}
	}
}
