/*
 * Runs the menus and the in-play HUD as an immediate-mode GUI state machine. It holds the score,
 * hit, shot, strike, level and power-up counters, which the target, background and pickup scripts
 * change directly. StartGame clears the board, activates Background and Spawner and resets the
 * counters. A third strike triggers GameOver, which stops spawning, saves the bests to PlayerPrefs
 * and freezes time. A ClickBlocker click then moves GameOver to Restart, whose buttons lead back
 * to StartGame or the start menu.
 */
using UnityEngine;
using System.Collections;

public class GUIScore : MonoBehaviour {
	
	public Camera mainCamera;
	public Vector3 camViewport;

	public int score;

	public int hits;
	public int shots;
	public int level;
	public int strikes;
	public Font myFont;
	public Color myColor;
	public bool isMusicEnabled;
	public GUIStyle bigTextStyle;
	public GUIStyle smallTextStyle;

	public Texture2D NukeImage;
	public int nukeCount;

	public Texture2D SlowTimeImage;
	public int slowTimeCount;

	private MainSound sound;
	private WhiteFlash whiteFlash;

	private string strikeString;

	private string hitRateString;

	private Target[] greenTargets;
	private RedTarget[] redTargets;
	
	private int StartButtonW, StartButtonH;

	/// <summary>
	/// Copies of the stored bests, read again from PlayerPrefs each time the high-score screen
	/// draws.
	/// </summary>
	int highScore;

	int highLevel;

	/// <summary>
	/// When true, the Exit button is hidden and SetHighScore also reports the score and level
	/// through Application.ExternalCall.
	/// </summary>
	bool isKongregate;

	/// <summary>
	/// The object tagged Music. StartGame enables its AudioSource only when music is on, and
	/// GameOver disables it.
	/// </summary>
	GameObject music;

	GameStates state;	

	void Awake()
	{

		// Seeds both keys with 0 on first run, so the later comparisons in SetHighScore start from
		// a stored value.
		if (!PlayerPrefs.HasKey("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", 0);
		}

		if (!PlayerPrefs.HasKey("HighLevel"))
		{
			PlayerPrefs.SetInt("HighLevel", 0);
		}
		
	}

	// Use this for initialization
	void Start () {

		state = GameStates.StartMenu;		

		// Buttons are half the screen wide and a sixth of it tall, so a 1280x720 screen gets
		// 640x120 buttons.
		StartButtonW = (Screen.width / 2);
		StartButtonH = (Screen.height / 6);
		
		score = 0;

		level = 1;

		nukeCount = 0;
		slowTimeCount = 0;			

		// Font sizes scale with screen height through integer division; at 720 pixels the big,
		// small and flash-message sizes are 51, 28 and 60.
		bigTextStyle.fontSize = Screen.height / 14;
		smallTextStyle.fontSize = Screen.height / 25;
		guiText.fontSize = Screen.height / 12;

		// Places the flash-message text at the centre of the screen.
		guiText.pixelOffset = new Vector2(Screen.width/2, Screen.height/2);

		isMusicEnabled = true;

		music = GameObject.FindGameObjectWithTag("Music");

		sound = GameObject.FindObjectOfType<MainSound>();
		whiteFlash = GameObject.FindObjectOfType<WhiteFlash>();
	}
	
	/// <summary>
	/// Unity can call this several times per frame, once per GUI event, so each branch draws its
	/// controls and reacts to button presses; a state change shows from the next call.
	/// </summary>
	void OnGUI() {		

		if (state == GameStates.StartMenu) {

			// Each rect centres a StartButtonW-wide button horizontally, and the y factors stack
			// the buttons down the screen.
			if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.25f - StartButtonH * 0.5f, StartButtonW, StartButtonH), "Start Game!", bigTextStyle)) {

			StartGame();							
				
			}

			if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f,
									Screen.height * 0.38f + StartButtonH * 0.5f,
									StartButtonW, StartButtonH),
								"High scores", bigTextStyle)) {

				state = GameStates.HighScore;

			}
			
			string musicState = isMusicEnabled ? " On" : "Off";

			if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f,
									Screen.height * 0.5f + StartButtonH * 0.5f,
									StartButtonW, StartButtonH),
								"Music: " + musicState, bigTextStyle)) {

				ToggleMusic();

			}

			if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f,
									Screen.height * 0.62f + StartButtonH * 0.5f,
									StartButtonW, StartButtonH),
						"Credits", bigTextStyle)) {

				state = GameStates.About;

			}

			// The Exit button is drawn only while isKongregate is false.
			if (!isKongregate) {
				if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f,
										Screen.height * 0.74f + StartButtonH * 0.5f,
										StartButtonW, StartButtonH),
							  "Exit", bigTextStyle)) {

					Application.Quit();
			
				}
			}

		}
		else if (state == GameStates.About) {

			GUI.Label(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.25f, StartButtonW, StartButtonH), "Created by: Zendaza Games", bigTextStyle);
			GUI.Label(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.37f, StartButtonW, StartButtonH), "Music: Cephalopod/Kevin MacLeod", bigTextStyle);

			if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.7f, StartButtonW, StartButtonH), "Back...", bigTextStyle)) {

						state = GameStates.StartMenu;

			}

		}
		else if (state == GameStates.HighScore) {

			// Read on every draw so the screen shows the latest values saved by SetHighScore.
			highScore = PlayerPrefs.GetInt("HighScore");
			highLevel = PlayerPrefs.GetInt("HighLevel");

			GUI.Label(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.25f, StartButtonW, StartButtonH), "Highest score: " + highScore, bigTextStyle);
			GUI.Label(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.37f, StartButtonW, StartButtonH), "Highest level: " + highLevel, bigTextStyle);

			if (GUI.Button(new Rect(Screen.width * 0.5f - StartButtonW * 0.5f, Screen.height * 0.7f, StartButtonW, StartButtonH), "Back...", bigTextStyle)) {

						state = GameStates.StartMenu;

			}
		}
		else if (state == GameStates.Play || state == GameStates.GameOver || state == GameStates.Restart) {
				
			// The HUD stays drawn under the game-over and restart overlays below.
			GUI.Label(new Rect(0, 0, Screen.width * 0.2f, 20), "Score: " + score, smallTextStyle);
			
			// The zero check avoids dividing before the first shot. Multiplying before dividing
			// keeps integer precision: 3 hits from 4 shots gives 300 / 4 = 75%.
			if (shots > 0) {
				
				hitRateString = 100 * hits / shots + "%";
				
			} else {
				
				hitRateString = "N/A";
				
			}
			
			GUI.Label(new Rect(Screen.width * 0.25f, 0, Screen.width * 0.2f, smallTextStyle.fontSize * 2), "Hit rate: " + hitRateString, smallTextStyle);
			
			if (strikes == 0) {
				
				strikeString = string.Empty;

			} else if (strikes == 1) {
				
				strikeString = "x";

			} else if (strikes == 2) {
				
				strikeString = "xx";

			} else if (strikes == 3) {
				
				strikeString = "xxx";

				// OnGUI keeps running after the third strike, so the state check makes GameOver
				// run only once.
				if (state != GameStates.GameOver) this.GameOver();

			}
				
			

			GUI.Label(new Rect(Screen.width * 0.55f, 0, Screen.width * 0.2f, smallTextStyle.fontSize * 2), "Strikes: " + strikeString, smallTextStyle);


			GUI.Label(new Rect(Screen.width * 0.8f, 0, Screen.width * 0.2f, smallTextStyle.fontSize * 2), "Level: " + level.ToString(), smallTextStyle);
			
			// Power-up buttons appear only while playing, at the left edge, as squares a tenth of
			// the screen height.
			if (nukeCount > 0 && state == GameStates.Play) {

				if (GUI.Button(new Rect(0, Screen.height * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), NukeImage)) {

					CallNuke();

				}

			}

			if (slowTimeCount > 0 && state == GameStates.Play) {

				if (GUI.Button(new Rect(0, Screen.height * 0.2f, Screen.height * 0.1f, Screen.height * 0.1f), SlowTimeImage)) {

					SlowTime();
					
				}
				
			}



		}

		// Checked separately from the branch above, so the overlay is drawn over the HUD.
		if (state == GameStates.GameOver) {

			GUI.Label(new Rect(Screen.width / 2 - StartButtonW / 2, Screen.height / 2 - StartButtonH, StartButtonW, StartButtonH), "Game over!", bigTextStyle);
			GUI.Label(new Rect(Screen.width / 2 - StartButtonW / 2, Screen.height / 2 + StartButtonH / 2, StartButtonW, StartButtonH), "Score: " + score, bigTextStyle);

		}

		// Restart shows both buttons over the frozen HUD until the player picks one.
		if (state == GameStates.Restart) {			

			if (GUI.Button(new Rect(Screen.width / 2 - StartButtonW / 2, Screen.height / 2 - StartButtonH, StartButtonW, StartButtonH), "Try again!", bigTextStyle)) {

				StartGame();

			}
			
			if (GUI.Button(new Rect(Screen.width / 2 - StartButtonW / 2, Screen.height / 2 + StartButtonH / 2, StartButtonW, StartButtonH), "Back to Main Menu", bigTextStyle)) {
		
				state = GameStates.StartMenu;
				
			}

		}

	}

	/// <summary>
	/// Setting the count to 0 rather than lowering it by one uses up every stored slow-time pickup
	/// at once.
	/// </summary>
	void SlowTime() {
		slowTimeCount = 0;
		StartCoroutine(BulletTime());
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so at half speed the 3 seconds last about 6 real seconds
	/// before normal speed returns.
	/// </summary>
	IEnumerator BulletTime() {
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(3);
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Like SlowTime, this spends all stored nukes. Every green and red target on screen is removed
	/// through SelfDestruct, which adds no hits, score or strikes.
	/// </summary>
	void CallNuke() {

		nukeCount = 0;

		sound.playNuke();
		whiteFlash.Flash();

		this.greenTargets = GameObject.FindObjectsOfType<Target>();
		foreach (Target t in greenTargets) {
			t.SelfDestruct();
		}
		
		this.redTargets = GameObject.FindObjectsOfType<RedTarget>();
		foreach (RedTarget t in redTargets) {
			t.SelfDestruct();
		}
		
	}

	/// <summary>
	/// This only flips the flag; the music source follows it at the next StartGame.
	/// </summary>
	void ToggleMusic() {

		if (isMusicEnabled) {

			isMusicEnabled = false;

		} else {

			isMusicEnabled = true;

		}

	}

	/// <summary>
	/// Spawner calls this on each level-up, and clearing strikes gives every level a fresh three.
	/// Levels 2 to 11, 15 and 20 have their own message, and any other level shows its number.
	/// </summary>
	public void LevelUp() {

		level++;
		strikes = 0;
		
		switch (level) {			
		case 2: 
			FlashMessage("Too slow?");
			break;
		case 3: 
			FlashMessage("Avoid the red ones!");
			break;
		case 4:
			FlashMessage("Catch the powerups!");
			break;
		case 5:
			FlashMessage("Too easy?");
			break;
		case 6:
			FlashMessage("How about now?");
			break;
		case 7:
			FlashMessage("Not too bad!");
			break;
		case 8:
			FlashMessage("Let's try even faster!");
			break;
		case 9:
			FlashMessage("Too easy for you...");
			break;
		case 10: 
			FlashMessage("Level 10 already!");
			break;
		case 11: 
			FlashMessage("I will shut up now");
			break;
		case 15:
			FlashMessage("You're crazy!");
			break;
		case 20:
			FlashMessage("Very few get here...");
			break;
		default: 
			FlashMessage("Level " + level.ToString());
			break;
		}	

	}
	
	public void FlashMessage(string message) {

		StartCoroutine(FlashMessageCor(message));
	}
	
	/// <summary>
	/// The message hides after one second of scaled time.
	/// </summary>
	IEnumerator FlashMessageCor(string message) {
		guiText.text = message;
		guiText.enabled = true;
		yield return new WaitForSeconds(1.0f);
		guiText.enabled = false;
	}

	/// <summary>
	/// The RedTarget, Nuke and SlowTime click handlers check isHit or isClicked before counting a
	/// strike or a pickup. Marking every one on screen here stops further clicks from counting.
	/// </summary>
	public void GameOver() {

		state = GameStates.GameOver;

		GameObject.FindObjectOfType<Spawner>().Deactivate();
		GameObject.FindObjectOfType<WhiteFlash>().Deactivate();
		GameObject.FindObjectOfType<RedFlash>().Deactivate();

		GameObject.FindObjectOfType<Background>().Deactivate();

		foreach (Target g in GameObject.FindObjectsOfType<Target>()) {
			g.isHit = true;
		}

		foreach (RedTarget r in GameObject.FindObjectsOfType<RedTarget>()) {
			r.isHit = true;
		}

		foreach (Nuke a in GameObject.FindObjectsOfType<Nuke>()) {
			a.isClicked = true;
		}

		foreach (SlowTime s in GameObject.FindObjectsOfType<SlowTime>()) {
			s.isClicked = true;
		}

		music.GetComponent<AudioSource>().enabled = false;

		// The blocker takes the next clicks, so the restart menu appears only after its delay has
		// passed.
		GameObject.FindObjectOfType<ClickBlocker>().Activate();

		SetHighScore();

		// Freezing time pauses scaled waits such as Spawner's loops and the flash-message timer.
		Time.timeScale = 0;

	}

	void SetHighScore() {

		// A best is stored only when it is strictly greater, so a tie leaves the saved value in
		// place.
		if (score > PlayerPrefs.GetInt("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", score);
		}

		if (level > PlayerPrefs.GetInt("HighLevel"))
		{
			PlayerPrefs.SetInt("HighLevel", level);
		}

		if (isKongregate) {

			Application.ExternalCall("kongregate.stats.submit", "HighScore", score);
			Application.ExternalCall("kongregate.stats.submit", "HighLevel", level);

		}

	}
	
	/// <summary>
	/// Called from the start menu or the Try again button. Leftover targets are destroyed before
	/// spawning resumes, and timeScale is restored last because GameOver left it at 0.
	/// </summary>
	public void StartGame() {

		FlashMessage("Good luck!");		

		state = GameStates.Play;

		if (isMusicEnabled) music.GetComponent<AudioSource>().enabled = true;

		this.greenTargets = GameObject.FindObjectsOfType<Target>();
		foreach (Target t in greenTargets) {
			t.SelfDestruct();
		}
		
		this.redTargets = GameObject.FindObjectsOfType<RedTarget>();
		foreach (RedTarget t in redTargets) {
			t.SelfDestruct();
		}

		GameObject.FindObjectOfType<Background>().Activate();
		GameObject.FindObjectOfType<Spawner>().Activate();

		score = 0;
		hits = 0;
		shots = 0;

		level = 1;

		Time.timeScale = 1;

	}

	/// <summary>
	/// This acts only in the GameOver state, so a blocker click at any other time changes nothing.
	/// </summary>
	public void ClickBlockerClicked() {

		if (state == GameStates.GameOver) Restart();

	}	

	/// <summary>
	/// Strikes must be reset here, or OnGUI would see three strikes again and call GameOver from
	/// the restart screen.
	/// </summary>
	void Restart() {

		state = GameStates.Restart;
		strikes = 0;

	}	

}
