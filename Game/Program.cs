/*
 * Drives the scene from standard input as a text game: it builds the scene, runs one frame and
 * prints the screen, then reads commands until input ends or the game has quit. A click runs one
 * frame that carries that pixel. Any line that is not a valid command prints the usage and redraws
 * nothing.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the scene from typed commands and prints the screen after each.
/// </summary>
public static class Program {

	const float FrameSeconds = 1f / 60;

	public static void Main() {

		Scene.Build();
		Engine.Frame(FrameSeconds);
		System.Console.Write(Engine.Print());

		string line;
		while (!Application.hasQuit && (line = System.Console.ReadLine()) != null) {
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			if (words.Length == 3 && words[0] == "click" && Number(words[1], out x) && Number(words[2], out y)) {
				Engine.Frame(FrameSeconds, new Vector2(x, y));
			} else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x) && x >= 0) {
				// The frame count is rounded, so wait 1 runs 60 frames and wait 0.005 runs none; a
				// quit stops the loop early.
				for (int frame = 0; frame < System.Math.Round(x / FrameSeconds) && !Application.hasQuit; frame++) Engine.Frame(FrameSeconds);
			} else {
				System.Console.WriteLine("usage: click X Y (pixels from the top-left) | wait SECONDS");
				continue;
			}
			System.Console.Write(Engine.Print());
		}
	}

	static bool Number(string word, out float value) {
		// The invariant culture makes "1.5" parse the same on any machine locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
