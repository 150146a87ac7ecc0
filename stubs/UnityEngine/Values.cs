// Stand-in for the Unity engine: values, clocks, input, IMGUI and PlayerPrefs, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	// Pixels from the top-left.
	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class GUIStyle {
		public int fontSize;
	}

	public static class Mathf {
		public static float PingPong(float t, float length) {
			// For negative t the remainder here is negative: Unity gives PingPong(-1, 2) as 1,
			// while this gives -1.
			return length - Math.Abs(t % (2 * length) - length);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		// Both ends in.
		public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);

		// Upper end out.
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static float time => (float)Engine.time;
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen {
		/// <summary>
		/// This is a fixed 1280 by 720 screen, while Unity reports the current window size.
		/// </summary>
		public const int width = 1280, height = 720;
	}

	public static class Input {
		// Pixels, origin bottom-left.
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Application {
		public static bool hasQuit { get; internal set; }

		public static void Quit() {
			hasQuit = true;
		}

		public static void ExternalCall(string function, params object[] args) {
			// Prints the call instead of calling the page's JavaScript function as Unity's web
			// player does.
			Console.WriteLine("ExternalCall " + function + "(" + string.Join(", ", args) + ")");
		}
	}

	// Kept in a small text file of key=value lines, so records outlive the program.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() {
			if (!File.Exists(path)) return new Dictionary<string, int>();
			return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static bool HasKey(string key) => Read().ContainsKey(key);

		public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// Each call is recorded for the printout; a button is pressed when this frame's click lies in its rect.
	public static class GUI {
		public static bool Button(Rect rect, string text, GUIStyle style) => Engine.Draw("button", rect, text);

		public static bool Button(Rect rect, Texture image) => Engine.Draw("button", rect, image.name);

		public static void Label(Rect rect, string text, GUIStyle style) {
			Engine.Draw("label", rect, text);
		}
	}
}
