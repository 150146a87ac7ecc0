/*
 * Spawns targets and pickups at random points kept inside the camera view, using three coroutines
 * that loop while their flags are set. The green loop also raises the level from elapsed time;
 * reaching level 3 starts red targets and level 4 starts pickups. GUIScore calls Activate and
 * Deactivate at the start and end of a round. The shared level field sets each loop's spawn rate.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {	

	MainCam camScript;
	GUIScore guiScore;
	LevelUpScript levelUpScr;

	public GameObject greenTarget;
	public GameObject redTarget;

	public GameObject nuke;
	public GameObject slowTime;

	public bool isActive;
	public bool isActiveRed;
	public bool isActivePowerUp;

	public float targetHalfDuration;	
	public int level;

	public int newestOrder;

	float maxDistX;
	float maxDistY;

	float targetRadius;

	public float startTime;

	bool isStarted;
	
	// Use this for initialization
	void Start () {

		this.camScript = GameObject.FindObjectOfType<MainCam>();
		this.guiScore = GameObject.FindObjectOfType<GUIScore>();
		this.levelUpScr = GameObject.FindObjectOfType<LevelUpScript>();

		// The radius is a fifth of the shorter corner coordinate, and subtracting it keeps each
		// spawn point one radius in from the edge. With a corner at (8, 5), the radius is 1 and x
		// ranges from -7 to 7.
		var cornerLength = camScript.camViewport.x < camScript.camViewport.y ? camScript.camViewport.x : camScript.camViewport.y;

		targetRadius = cornerLength * 0.2f;

		maxDistX = camScript.camViewport.x - targetRadius;
		maxDistY = camScript.camViewport.y - targetRadius;	

		targetHalfDuration = 3.0f;		
		
	}

	public void Activate() {

		if (!isActive) {
			
			isActive = true;
			this.level = 1;
			this.newestOrder = 0;
			this.startTime = Time.time;

			// isStarted keeps only one green loop. After GameOver that loop sits paused in its
			// wait while timeScale is 0; when it resumes, it sees isActive true again and carries
			// on.
			if (!isStarted) StartCoroutine(SpawnGreenTargets()); 

		}

	}

	public void Deactivate() {

		isActive = false;
		isActiveRed = false;
		isActivePowerUp = false;
		

	}

	IEnumerator SpawnGreenTargets() {

		isStarted = true;
        
		while (isActive) {

			// Level n is reached once 25*(n-1) seconds have passed; at 50 s, level 2 meets 2 <= 2
			// and becomes 3. The check runs once per spawn, so a level-up can lag by up to one
			// spawn interval.
			if (level <= (Time.time - startTime) / 25) LevelUp();

			Vector3 pos = new Vector3(Random.Range(-maxDistX, maxDistX),	//x
			                          Random.Range(-maxDistY, maxDistY),	//y
			                          -2.0f);													//z

			GameObject newTarget = (GameObject)Instantiate(this.greenTarget, pos, Quaternion.identity);
			float maxScale = targetRadius / 50;

			// Sorting order rises with each green target and pickup, so newer ones draw above
			// older ones.
			newTarget.renderer.sortingOrder = this.newestOrder++;
			newTarget.GetComponent<Target>().maxScale = maxScale;
			newTarget.GetComponent<Target>().expandingSpeed = new Vector3(maxScale*0.3f, maxScale*0.3f, 0);
			newTarget.GetComponent<Target>().totalDurationMS = 2500f * this.targetHalfDuration;

			// The interval shrinks with level: 1 s at level 1, 0.4 s at level 4, and toward 0.2 s
			// beyond that.
			yield return new WaitForSeconds(0.2f + 0.8f/level);
		}

	}

	IEnumerator SpawnRedTargets() {

		isActiveRed = true;

		while (isActiveRed) {
			
			Vector3 pos = new Vector3(Random.Range(-maxDistX, maxDistX),	//x
			                          Random.Range(-maxDistY, maxDistY),	//y
			                          -1.0f);													//z
			
			GameObject newTarget = (GameObject)Instantiate(this.redTarget, pos, Quaternion.identity);
			float maxScale = targetRadius / 50;			

			newTarget.renderer.sortingOrder = 1;

			newTarget.GetComponent<RedTarget>().maxScale = maxScale;
			newTarget.GetComponent<RedTarget>().expandingSpeed = new Vector3(maxScale*0.3f, maxScale*0.3f, 0);
			newTarget.GetComponent<RedTarget>().totalDurationMS = 2500f * this.targetHalfDuration;
			
			// At level 3 a red target comes every 1 + 5/3 ≈ 2.67 s, and the gap narrows toward 1 s
			// as the level rises.
			yield return new WaitForSeconds(1f + 5f/level);
		}
		
	}

	IEnumerator SpawnPowerUps() {

		isActivePowerUp = true;

		while (isActivePowerUp) {

			// The integer overload excludes the upper bound, so this picks 0 or 1.
			int powerUpIndex = Random.Range(0, 2);

			Vector3 pos = new Vector3(	Random.Range(-maxDistX, maxDistX),	//x
			                          	Random.Range(-maxDistY, maxDistY),	//y
			                         	-1.0f);												//z

			GameObject newPowerUp;
			switch (powerUpIndex) {

				case 0:
					newPowerUp = (GameObject)Instantiate(this.nuke, pos, Quaternion.identity);
					newPowerUp.renderer.sortingOrder = this.newestOrder++;
					break;
				case 1:
					newPowerUp = (GameObject)Instantiate(this.slowTime, pos, Quaternion.identity);
					newPowerUp.renderer.sortingOrder = this.newestOrder++;
					break;		

			}

			// The float range is truncated to whole seconds, so pickups come 30 to 45 seconds
			// apart.
			yield return new WaitForSeconds((int)Random.Range(30,45));

		}

	}

	/// <summary>
	/// Raises both this level and GUIScore's displayed level, then clears the board with immunity.
	/// The red and pickup loops start only on reaching exactly 3 or 4.
	/// </summary>
	void LevelUp() {

		level++;

		if (level == 3) StartCoroutine(SpawnRedTargets());

		if (level == 4) StartCoroutine(SpawnPowerUps());

		guiScore.LevelUp();
		levelUpScr.Activate();

	}



}
