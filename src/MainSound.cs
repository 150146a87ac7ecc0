/*
 * Plays the hit, miss, nuke and power-up clips through one AudioSource; PlayOneShot lets clips
 * overlap instead of cutting each other off.
 */
using UnityEngine;

public class MainSound : MonoBehaviour {

	public AudioSource source;
	public AudioClip hit;
	public AudioClip miss;
	public AudioClip nuke;
	public AudioClip powerUp;

	public void PlayHit() {
		source.PlayOneShot(hit);
	}

	public void PlayMiss() {
		source.PlayOneShot(miss);
	}

	public void playNuke() {
		source.PlayOneShot(nuke);
	}

	public void playPowerUp() {
		source.PlayOneShot(powerUp);
	}

}
