using UnityEngine;

/// <summary>
/// Clickable object that starts a new game and is shown or hidden through Activate and Deactivate.
/// </summary>
public class GameOver : MonoBehaviour {
	
	private GUIScore guiScore;

	// Use this for initialization
	void Start () {

		guiScore = GameObject.FindObjectOfType<GUIScore>();
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	void OnMouseDown() {

		guiScore.StartGame();

	}

	public void Activate() {
		renderer.enabled = true;
		collider2D.enabled = true;
	}
	
	public void Deactivate() {
		renderer.enabled = false;
		collider2D.enabled = false;
	}
}
