/*
 * A red hazard that grows to maxScale, shrinks below zero and is destroyed. Every click counts as
 * a shot; the first click also adds a strike, flashes red and plays the miss sound. Once hit, it
 * shrinks fifteen times faster until destroyed.
 */
using UnityEngine;

public class RedTarget : MonoBehaviour {

	public Vector3 expandingSpeed;
	public float maxScale;
	public float totalDurationMS;

	public bool isHit;

	private GUIScore guiScore;
	private MainSound sound;	
	private RedFlash redFlash;

	private bool isExpanding = true;

	// Use this for initialization
	void Start () {						

		this.isExpanding = true;

		this.guiScore = GameObject.FindObjectOfType<GUIScore>();
		this.sound = GameObject.FindObjectOfType<MainSound>();
		this.redFlash = GameObject.FindObjectOfType<RedFlash>();
	}
	
	void FixedUpdate () {

		if (!isHit) {		

			if (this.transform.localScale.x < 0) {

				this.TargetLost();

			}

			if (isExpanding) {

				if (this.transform.localScale.x < this.maxScale) {

					// With expandingSpeed at 0.3 of maxScale per second, growing takes about 3.3
					// seconds and shrinking takes the same again.
					this.transform.localScale += expandingSpeed * Time.deltaTime;

				} else if (this.transform.localScale.x >= this.maxScale) {

					isExpanding = false;

				}

			} else {			
							
				this.transform.localScale -= expandingSpeed * Time.deltaTime;				

			}

		} else {

			if (this.transform.localScale.y < 0f) {

				this.TargetDestroyed();

			}
			
			// FixedUpdate runs on the physics step, so Time.deltaTime here is the fixed step.
			this.transform.localScale -= 15*expandingSpeed * Time.deltaTime;
			
		}
	}

	void TargetLost() {

		Destroy(this.gameObject);

	}

	void TargetDestroyed() {

		Destroy(this.gameObject);

	}

	void OnMouseDown() {

		
		// The shot is counted before the isHit check, so clicking a target that is already hit
		// still lowers the hit rate.
		this.guiScore.shots++;		

		if (!isHit) {

			isHit = true;

			redFlash.Flash();

			this.guiScore.strikes++;
			
			this.sound.PlayMiss();

		}

	}

	public void SelfDestruct() {

		Destroy(this.gameObject);

	}

}
