/*
 * A nuke pickup that sways sideways around its spawn point and destroys itself after four seconds.
 * Its first click adds one nuke to GUIScore's count and plays the power-up sound.
 */
using UnityEngine;

public class Nuke : MonoBehaviour {

	private GUIScore guiScore;
	private MainSound sound;
	private Vector3 originalPosition;
	private float timeCreated;

	public bool isClicked;

	// Use this for initialization
	void Start () {
		
		this.guiScore = GameObject.FindObjectOfType<GUIScore>();
		this.sound = GameObject.FindObjectOfType<MainSound>();

		originalPosition = this.transform.position;
		timeCreated = Time.time;

	}
	
	// Update is called once per frame
	void Update () {

		// PingPong(t*40, 10) - 5 sweeps the x offset between -5 and 5, crossing the full 10 units
		// every quarter second.
		transform.position = originalPosition + new Vector3(Mathf.PingPong(Time.time*40, 10) - 5, 0, 0);

		if (Time.time - timeCreated > 4f) Destroy(this.gameObject);
		
	}

	void OnMouseDown() {

		if (!isClicked) {

			isClicked = true;
			guiScore.nukeCount += 1;
			sound.playPowerUp();
			Destroy(this.gameObject); 

		}

	}

}
