/*
 * A slow-time pickup that sways sideways around its spawn point and destroys itself after four
 * seconds. Its first click adds one to GUIScore's slow-time count and plays the power-up sound.
 */
using UnityEngine;

public class SlowTime : MonoBehaviour {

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

		transform.position = originalPosition + new Vector3(Mathf.PingPong(Time.time*40, 10) - 5, 0, 0);

		if (Time.time - timeCreated > 4f) Destroy(this.gameObject);
		
	}

	void OnMouseDown() {

		// GUIScore.GameOver also sets isClicked, so after game over a click neither counts nor
		// removes the pickup.
		if (!isClicked) {

			isClicked = true;
			guiScore.slowTimeCount += 1;
			sound.playPowerUp();
			Destroy(this.gameObject); 

		}

	}

}
