/*
 * Treats a click on the backdrop as a missed shot. While the background is active and level-up
 * immunity is off, a click counts a shot, takes 100 points off the score, leaves a miss mark at
 * the cursor and plays the miss sound.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	
	public Camera camera;
	public GameObject missMark;
	private GUIScore guiScore;
	private LevelUpScript levelUpScr;
	private MainSound sound;

	/// <summary>
	/// GUIScore.StartGame sets this through Activate and GUIScore.GameOver clears it, so misses
	/// only count during a round.
	/// </summary>
	private bool isActive;
	
	// Use this for initialization
	void Start () {
		guiScore = GameObject.FindObjectOfType<GUIScore>();
		levelUpScr = GameObject.FindObjectOfType<LevelUpScript>();
		sound = GameObject.FindObjectOfType<MainSound>();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void Activate() {

		isActive = true;
	}

	public void Deactivate() {
				
		isActive = false;
	}
	
	void OnMouseDown() {

		if (isActive && !levelUpScr.isLevelUpImmunity) {

			guiScore.shots++;
			guiScore.score -= 100;
			
			Vector3 mousePos = Input.mousePosition;
			// The mark goes one unit past the camera's near plane at the cursor position.
			Vector3 objectPos = camera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, camera.nearClipPlane + 1f));

			Instantiate(missMark, objectPos, Quaternion.identity);
			sound.PlayMiss();			

		}
		
	}

}
