using UnityEngine;

/// <summary>
/// Short-lived marker at a missed click.
/// </summary>
public class MissMark : MonoBehaviour {

	private float spawnTime;

	// Use this for initialization
	void Start () {

		this.spawnTime = Time.time;

	}	

	// Update is called once per frame
	void Update () {

		// Scaled time; the mark stays while the game is frozen.
		if (Time.time - spawnTime > 1f) {

			Destroy(this.gameObject);

		}
		
	}
}
