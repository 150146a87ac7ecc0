/*
 * Assembles the scene in code, with the fields, tags, colliders and enabled flags the game scripts
 * read, after clearing the engine so a second build starts from nothing. Clickable objects get a
 * renderer, so they are printed, and a circular collider whose z decides which of several
 * overlapping objects a click reaches, the lowest z winning. Prefabs stay out of the scene until
 * the scripts instantiate them.
 */
using UnityEngine;

/// <summary>
/// Builds the scene the scripts expect, in the order their Start calls rely on (MainCam before Spawner).
/// </summary>
public static class Scene {

	public static void Build() {

		Engine.Reset();

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.transform.position = new Vector3(0, 0, -10);
		Camera camera = cameraObject.AddComponent<Camera>();
		// This is half the view height in world units: on the 1280 by 720 screen the view spans 10
		// by about 17.8 units, so one unit is 72 pixels.
		camera.orthographicSize = 5;
		camera.nearClipPlane = 0.3f;
		cameraObject.AddComponent<MainCam>().mainCamera = camera;

		GameObject music = new GameObject("Music");
		// The tag lets scripts find this object by tag, and the disabled source prints as "music
		// is off" until something enables it.
		music.tag = "Music";
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = new AudioClip("music");
		musicSource.enabled = false;

		MainSound sound = new GameObject("Sound").AddComponent<MainSound>();
		sound.source = sound.gameObject.AddComponent<AudioSource>();
		sound.hit = new AudioClip("hit");
		sound.miss = new AudioClip("miss");
		sound.nuke = new AudioClip("nuke");
		sound.powerUp = new AudioClip("powerUp");

		GameObject whiteFlash = new GameObject("White Flash");
		// Both flashes start with hidden renderers, so they are printed only once something
		// enables them.
		whiteFlash.AddComponent<Renderer>().enabled = false;
		whiteFlash.AddComponent<WhiteFlash>();
		GameObject redFlash = new GameObject("Red Flash");
		redFlash.AddComponent<Renderer>().enabled = false;
		redFlash.AddComponent<RedFlash>();

		new GameObject("Level Up").AddComponent<LevelUpScript>();

		// Radius 11 covers the whole view, whose corners lie about 10.2 units from the centre.
		Background background = Clickable(new GameObject("Background"), new Vector3(0, 0, 0), 11).AddComponent<Background>();
		background.camera = camera;
		background.missMark = Engine.Prefab("Miss Mark");
		background.missMark.AddComponent<Renderer>();
		background.missMark.AddComponent<MissMark>();

		GameObject blocker = new GameObject("Click Blocker");
		// At z -5 it is nearer the camera than the other colliders built here, so while enabled
		// its radius 11 circle takes every click; it starts disabled.
		blocker.transform.position = new Vector3(0, 0, -5);
		Collider2D blockerCollider = blocker.AddComponent<Collider2D>();
		blockerCollider.radius = 11;
		blockerCollider.enabled = false;
		blocker.AddComponent<ClickBlocker>();

		// Target sprites are 50 units across at scale 1; they start at scale 0 and grow.
		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		spawner.greenTarget = Prefab("Green Target", 0);
		spawner.greenTarget.AddComponent<Target>();
		spawner.redTarget = Prefab("Red Target", 0);
		spawner.redTarget.AddComponent<RedTarget>();
		// At scale 0.01 the radius 50 collider is 0.5 units, or 36 pixels.
		spawner.nuke = Prefab("Nuke", 0.01f);
		spawner.nuke.AddComponent<Nuke>();
		spawner.slowTime = Prefab("Slow Time", 0.01f);
		spawner.slowTime.AddComponent<SlowTime>();

		GameObject gui = new GameObject("GUI");
		gui.AddComponent<GUIText>().enabled = false;
		GUIScore guiScore = gui.AddComponent<GUIScore>();
		guiScore.mainCamera = camera;
		guiScore.bigTextStyle = new GUIStyle();
		guiScore.smallTextStyle = new GUIStyle();
		guiScore.NukeImage = new Texture2D { name = "Nuke" };
		guiScore.SlowTimeImage = new Texture2D { name = "Slow Time" };
		guiScore.myFont = new Font();
		guiScore.myColor = new Color(1, 1, 1, 1);

		// At z -0.5 these corner objects sit in front of the background at z 0, so clicks on them
		// do not reach it.
		Clickable(new GameObject("Quit"), new Vector3(8, -4.3f, -0.5f), 0.5f).AddComponent<Quit>();
		Clickable(new GameObject("Game Over"), new Vector3(-8, -4.3f, -0.5f), 0.5f).AddComponent<GameOver>();

		new GameObject("Kongregate").AddComponent<KongregateAPI>();
	}

	static GameObject Clickable(GameObject obj, Vector3 position, float radius) {
		obj.transform.position = position;
		obj.AddComponent<Renderer>();
		obj.AddComponent<Collider2D>().radius = radius;
		return obj;
	}

	static GameObject Prefab(string name, float scale) {
		GameObject prefab = Clickable(Engine.Prefab(name), new Vector3(0, 0, 0), 50);
		prefab.transform.localScale = new Vector3(scale, scale, 1);
		return prefab;
	}
}
