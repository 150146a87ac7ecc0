/*
 * After game over, ignores clicks for blockDuration seconds of real time. The next click after
 * that disables the collider and asks GUIScore to show the restart menu.
 */
using UnityEngine;

public class ClickBlocker : MonoBehaviour {

	public float blockDuration = 1f;

	private GUIScore guiScoreScr;
	private float activationTime;

	// Use this for initialization
	void Start () {

		guiScoreScr = GameObject.FindObjectOfType<GUIScore>();
	}
	
	public void Activate() {

		collider2D.enabled = true;
		this.activationTime = Time.realtimeSinceStartup;
	}

	void OnMouseDown() {

		// Real time is used because GameOver sets Time.timeScale to 0, which stops Time.time.
		if (Time.realtimeSinceStartup - this.activationTime > this.blockDuration) {
			collider2D.enabled = false;
			guiScoreScr.ClickBlockerClicked();
		}

	}

}
