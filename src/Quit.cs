using UnityEngine;

/// <summary>
/// Clickable object that quits the application.
/// </summary>
public class Quit : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	
	}

	/// <summary>
	/// Application.Quit has no effect in the editor or web player.
	/// </summary>
	void OnMouseDown() {

		Application.Quit();

	}

	public void Activate() {
		renderer.enabled = true;
		gameObject.collider2D.enabled = true;
	}
	
	public void Deactivate() {
		renderer.enabled = false;
		collider2D.enabled = false;
	}
}
