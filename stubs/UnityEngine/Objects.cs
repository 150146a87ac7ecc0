// Stand-in for the Unity engine: objects and components, with only the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		// Copies the GameObject with its components and their field values, live from then on.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here and the rotation is ignored, while Unity also
			// clones a lone component and applies the rotation.
			var copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			Engine.Add(copy);
			return copy;
		}

		public static void Destroy(Object obj) {
			// A component passed here fails the cast, while Unity removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}

		public static T FindObjectOfType<T>() where T : Component {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			return Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool live;

		public GameObject(string name) : this(name, true) {
		}

		// A prefab is not live: it gets no messages and is not found.
		internal GameObject(string name, bool live) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (live) Engine.Add(this);
		}

		internal GameObject Copy() {
			var copy = new GameObject(name + "(Clone)", false) { tag = tag };
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			return copy;
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (live) Engine.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider2D collider2D => GetComponent<Collider2D>();

		public static GameObject FindGameObjectWithTag(string tag) {
			// An undefined tag gives null here, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider2D collider2D => gameObject.collider2D;
		public GUIText guiText => gameObject.GetComponent<GUIText>();

		internal Component Copy(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
		}
	}

	public class Renderer : Behaviour {
		public int sortingOrder;
	}

	// A circle in local units, scaled by the transform's x scale.
	public class Collider2D : Behaviour {
		public float radius;
	}

	// Orthographic, looking along +z.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ViewportToWorldPoint(Vector3 point) {
			var eye = transform.position;
			return new Vector3(eye.x + (2 * point.x - 1) * halfWidth, eye.y + (2 * point.y - 1) * orthographicSize, eye.z + point.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			return ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 point) {
			var eye = transform.position;
			return new Vector3(((point.x - eye.x) / halfWidth + 1) / 2 * Screen.width, ((point.y - eye.y) / orthographicSize + 1) / 2 * Screen.height, point.z - eye.z);
		}
	}

	// Plays its clip while enabled.
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void PlayOneShot(AudioClip sound) {
			Engine.sounds.Add(sound.name);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class Font : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}
}
