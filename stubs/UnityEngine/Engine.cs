// Stand-in for the Unity engine: the scene, its frame loop in Unity's order, and the screen printed as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static List<string> sounds = new List<string>();
		internal static double time, fixedTime;
		public static List<(string kind, Rect rect, string text)> gui = new List<(string, Rect, string)>();
		static List<Routine> routines = new List<Routine>();
		static Vector2? click;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
		}

		// Starts over: no scene, clocks at zero, no click, no coroutines.
		public static void Reset() {
			objects.Clear();
			destroyed.Clear();
			sounds.Clear();
			gui.Clear();
			routines.Clear();
			time = fixedTime = 0;
			click = null;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Application.hasQuit = false;
		}

		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		internal static void Add(GameObject obj) {
			obj.live = true;
			objects.Add(obj);
			foreach (var component in obj.components.ToList()) Send(component, "Awake");
		}

		/// <summary>
		/// Every component gets each message whether or not it is enabled, unlike Unity, which
		/// sends Start, FixedUpdate, Update and OnGUI only to enabled behaviours.
		/// </summary>
		internal static void Send(Component component, string message) {
			var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body) {
			var routine = new Routine { owner = owner, body = body };
			if (Advance(routine)) routines.Add(routine);
		}

		static bool Advance(Routine routine) {
			if (!routine.body.MoveNext()) return false;
			routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}

		internal static bool Draw(string kind, Rect rect, string text) {
			gui.Add((kind, rect, text));
			return click.HasValue && rect.Contains(click.Value);
		}

		// Calls each component of the objects live at its start; what was destroyed meanwhile goes at its end.
		static void Step(IEnumerable<GameObject> targets, Action<Component> call) {
			foreach (var component in targets.SelectMany(o => o.components).ToList()) call(component);
			Flush();
		}

		static void Flush() {
			foreach (var obj in destroyed) {
				obj.live = false;
				objects.Remove(obj);
			}
			destroyed.Clear();
		}

		// One frame of the given real seconds, with a click at pixels from the top-left if any.
		public static void Frame(float seconds, Vector2? clickAt = null) {
			click = clickAt;
			gui.Clear();
			time += seconds * Time.timeScale;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Action<Component> start = c => {
				if (!c.started) {
					c.started = true;
					Send(c, "Start");
				}
			};
			Step(objects, start);
			while (fixedTime + 0.02 <= time) {
				fixedTime += 0.02;
				Time.deltaTime = 0.02f;
				Step(objects, c => Send(c, "FixedUpdate"));
			}
			if (click.HasValue) {
				Input.mousePosition = new Vector3(click.Value.x, Screen.height - click.Value.y, 0);
				var point = Object.FindObjectOfType<Camera>().ScreenToWorldPoint(Input.mousePosition);
				var hit = objects.Where(o => o.collider2D != null && o.collider2D.enabled && Holds(o, point)).OrderBy(o => o.transform.position.z).Take(1);
				Step(hit, c => Send(c, "OnMouseDown"));
			}
			// What the click created starts before its first Update.
			Step(objects, start);
			Time.deltaTime = seconds * Time.timeScale;
			Step(objects, c => Send(c, "Update"));
			foreach (var routine in routines.ToList()) {
				if (!routine.owner.gameObject.live || time >= routine.until && !Advance(routine)) routines.Remove(routine);
			}
			Flush();
			Step(objects, c => Send(c, "OnGUI"));
		}

		static bool Holds(GameObject obj, Vector3 point) {
			var centre = obj.transform.position;
			var distance = Math.Sqrt((point.x - centre.x) * (point.x - centre.x) + (point.y - centre.y) * (point.y - centre.y));
			return distance <= obj.collider2D.radius * obj.transform.localScale.x;
		}

		// The last OnGUI, the GUIText banner, each object drawn, the music and the sounds since the last print.
		public static string Print() {
			var text = new StringBuilder();
			foreach (var item in gui) text.AppendLine($"{item.kind} ({item.rect.x},{item.rect.y} {item.rect.width}x{item.rect.height}) \"{item.text}\"");
			foreach (var banner in Object.FindObjectsOfType<GUIText>()) {
				if (banner.enabled) text.AppendLine($"banner \"{banner.text}\"");
			}
			var camera = Object.FindObjectOfType<Camera>();
			foreach (var renderer in Object.FindObjectsOfType<Renderer>()) {
				if (!renderer.enabled) continue;
				var centre = camera.WorldToScreenPoint(renderer.transform.position);
				text.Append($"object {renderer.gameObject.name} at ({centre.x:0},{Screen.height - centre.y:0})");
				var collider = renderer.collider2D;
				if (collider != null) text.Append($" radius {collider.radius * renderer.transform.localScale.x * Screen.height / 2 / camera.orthographicSize:0}");
				text.AppendLine();
			}
			foreach (var source in Object.FindObjectsOfType<AudioSource>()) {
				if (source.clip != null) text.AppendLine(source.clip.name + (source.enabled ? " plays" : " is off"));
			}
			text.AppendLine("sounds: " + string.Join(", ", sounds));
			sounds.Clear();
			if (Application.hasQuit) text.AppendLine("quit");
			return text.ToString();
		}
	}
}
