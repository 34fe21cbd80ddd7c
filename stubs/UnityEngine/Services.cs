// Stands in for the engine (UnityEngine): input, time, random numbers, saved settings, the
// application, the device, the screen and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace UnityEngine {

	/// <summary>
	/// The host presses and releases the screen; Down and Up answer for the frame that follows.
	/// </summary>
	public static class Input {

		internal static bool down, up;

		public static void press() {
			down = true;
		}

		public static void release() {
			up = true;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && up;
		}
	}

	public static class Time {

		public static readonly float deltaTime = 0.02f;

		public static float time {
			get { return Host.frameCount * deltaTime; }
		}
	}

	public static class Random {

		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>
		/// max is excluded; an empty range gives min.
		/// </summary>
		public static int Range(int min, int max) {
			return max > min ? random.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {

		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			return ints.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static bool HasKey(string key) {
			return ints.ContainsKey(key);
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public enum SystemLanguage {
		English,
		Japanese
	}

	public static class Application {

		// A blank 1×1 PNG stands in for the screen.
		static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

		public static string loadedLevelName { get; internal set; }

		public static SystemLanguage systemLanguage {
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static string persistentDataPath {
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data")).FullName; }
		}

		/// <summary>
		/// The level loads at the end of the frame, from the scene the host built under that name.
		/// </summary>
		public static void LoadLevel(string name) {
			Host.pendingLevel = name;
		}

		public static void OpenURL(string url) {
			Debug.Log("open URL: " + url);
		}

		/// <summary>
		/// As on the phone, the file name is taken under persistentDataPath.
		/// </summary>
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(persistentDataPath + "/" + filename, blankPng);
		}
	}

	public static class SystemInfo {

		public static string deviceModel { get; set; } = "iPhone";
	}

	public static class Screen {

		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class WWW {

		public static string EscapeURL(string s) {
			return WebUtility.UrlEncode(s);
		}
	}
}
