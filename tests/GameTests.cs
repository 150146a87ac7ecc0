/*
 * Plays the game through the stubbed engine the way a player would, with one test per behaviour,
 * checking the GUIScore fields, the IMGUI calls of the last frame and the printed screen. Each
 * test starts from a fresh scene with one frame drawn and its own PlayerPrefs file. Helpers turn
 * components into click positions, press drawn buttons by their text, and play until a condition
 * holds, clicking grown green targets only when asked to play. All waits are counted in frames of
 * 1/60 s.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one at a time: the engine is static.
public class GameTests {

	const float FrameSeconds = 1f / 60;

	readonly GUIScore game;

	public GameTests() {
		// A new temporary file, so high scores written by one test never show up in another.
		PlayerPrefs.path = System.IO.Path.GetTempFileName();
		Scene.Build();
		// One frame runs every Start and draws the main menu, which Press then reads back from
		// Engine.gui.
		Engine.Frame(FrameSeconds);
		game = Object.FindObjectOfType<GUIScore>();
	}

	static void Wait(float seconds) {
		for (int frame = 0; frame < Math.Round(seconds / FrameSeconds); frame++) Engine.Frame(FrameSeconds);
	}

	static void Click(float x, float y) {
		Engine.Frame(FrameSeconds, new Vector2(x, y));
	}

	// Empty background: targets are spawned at least 72 px from the screen's edge and start small.
	static void ClickEmpty() {
		Click(640, 715);
	}

	static void ClickOn(Component obj) {
		Vector3 point = Object.FindObjectOfType<Camera>().WorldToScreenPoint(obj.transform.position);
		// The camera gives y from the bottom, while clicks count from the top.
		Click(point.x, UnityEngine.Screen.height - point.y);
	}

	// Clicks the button drawn last frame, then draws the next frame.
	static void Press(string text) {
		Rect rect = Engine.gui.First(item => item.kind == "button" && item.text == text).rect;
		Click(rect.x + rect.width / 2, rect.y + rect.height / 2);
		Engine.Frame(FrameSeconds);
	}

	static bool Shows(string kind, string text) {
		return Engine.gui.Any(item => item.kind == kind && item.text == text);
	}

	// No other collider as near the camera holds the object's centre, so a click there reaches it.
	static bool Clear(Component obj) {
		Vector3 centre = obj.transform.position;
		// A collider at the same z counts as blocking, since the click could reach either one.
		return Object.FindObjectsOfType<Collider2D>().All(c => c.gameObject == obj.gameObject || !c.enabled || c.transform.position.z > centre.z
			|| Math.Pow(c.transform.position.x - centre.x, 2) + Math.Pow(c.transform.position.y - centre.y, 2) > Math.Pow(c.radius * c.transform.localScale.x, 2));
	}

	// Plays frames until the condition holds, clicking each grown green target on the way when playing.
	static void PlayUntil(Func<bool> done, bool play = true) {
		// 600 seconds at 60 frames each make a cap of 36000 frames.
		for (int frame = 0; frame < 600 / FrameSeconds; frame++) {
			if (done()) return;
			// A scale above 0.004 gives the radius 50 collider 0.2 units, about 14 pixels, so the
			// click lands on something of visible size.
			Target grown = Object.FindObjectsOfType<Target>().FirstOrDefault(t => play && !t.isHit && t.transform.localScale.x > 0.004f);
			if (grown != null) ClickOn(grown); else Engine.Frame(FrameSeconds);
		}
		throw new Xunit.Sdk.XunitException("not reached in 600 s");
	}

	[Fact]
	public void StartMenuStartsTheGame() {
		foreach (string text in new[] { "Start Game!", "High scores", "Music:  On", "Credits", "Exit" }) Assert.True(Shows("button", text), text);
		Press("Start Game!");
		Assert.True(Shows("label", "Score: 0") && Shows("label", "Level: 1") && Shows("label", "Hit rate: N/A"));
		string screen = Engine.Print();
		Assert.Contains("banner \"Good luck!\"", screen);
		Assert.Contains("music plays", screen);
		// The first green target appears within two seconds of the start.
		Wait(2);
		Assert.Contains("object Green Target(Clone)", Engine.Print());
	}

	[Fact]
	public void HittingAGreenTargetScoresItsTimeLeft() {
		Press("Start Game!");
		Wait(1.5f);
		Target target = Object.FindObjectOfType<Target>();
		ClickOn(target);
		// About 1.5 s old of its 7.5 s: (7500 - 1500) / 100.
		Assert.InRange(game.score, 59, 60);
		Assert.Equal(1, game.hits);
		Assert.Equal(1, game.shots);
		Assert.Contains("sounds: hit", Engine.Print());
		int score = game.score;
		ClickOn(target);
		Assert.Equal(score, game.score);
		Assert.Equal(1, game.shots);
	}

	[Fact]
	public void MissingCostsAHundredAndLeavesAMark() {
		ClickEmpty();
		string screen = Engine.Print();
		Assert.DoesNotContain("Miss Mark", screen);
		Assert.DoesNotContain("miss", screen);
		Press("Start Game!");
		ClickEmpty();
		screen = Engine.Print();
		Assert.Equal(-100, game.score);
		Assert.Equal(1, game.shots);
		Assert.Contains("object Miss Mark(Clone) at (640,715)", screen);
		Assert.Contains("sounds: miss", screen);
		// The mark is gone within 1.1 s.
		Wait(1.1f);
		Assert.DoesNotContain("Miss Mark", Engine.Print());
	}

	[Fact]
	public void ALostTargetCountsAStrike() {
		Press("Start Game!");
		// Printing empties the sound list, so the miss found later was played while waiting for
		// the strike.
		Engine.Print();
		PlayUntil(() => game.strikes == 1, false);
		string screen = Engine.Print();
		Assert.True(Shows("label", "Strikes: x"));
		Assert.Contains("object White Flash", screen);
		Assert.Contains("sounds: miss", screen);
	}

	[Fact]
	public void ThirdStrikeEndsTheGame() {
		// -150 lies below the -100 this game ends on, so only the score record is replaced; the
		// level record of 2 must stay.
		PlayerPrefs.SetInt("HighScore", -150);
		PlayerPrefs.SetInt("HighLevel", 2);
		Press("Start Game!");
		ClickEmpty();
		PlayUntil(() => Shows("label", "Game over!"), false);
		Assert.True(Shows("label", "Score: -100"));
		Assert.Contains("music is off", Engine.Print());
		// Records are kept only when higher, score and level each on its own.
		Assert.Equal(-100, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighLevel"));
		// Two prints half a second apart must match: nothing moves and no sound plays once the
		// game is over.
		string frozen = Engine.Print();
		Wait(0.5f);
		Assert.Equal(frozen, Engine.Print());
		// After a click at 0.5 s no Try again button is drawn; after one at about 1.1 s both
		// buttons are.
		ClickEmpty();
		Assert.False(Shows("button", "Try again!"));
		Wait(0.6f);
		ClickEmpty();
		Assert.True(Shows("button", "Try again!") && Shows("button", "Back to Main Menu"));
		Press("Try again!");
		Wait(1.5f);
		Assert.NotEmpty(Object.FindObjectsOfType<Target>());
		// This game misses twice and must not beat the -100 record.
		ClickEmpty();
		ClickEmpty();
		PlayUntil(() => Shows("label", "Game over!"), false);
		Assert.Equal(-100, PlayerPrefs.GetInt("HighScore"));
		Wait(1.1f);
		ClickEmpty();
		Press("Back to Main Menu");
		Assert.True(Shows("button", "Start Game!"));
	}

	[Fact]
	public void LevelRisesEveryTwentyFiveSeconds() {
		Press("Start Game!");
		// A strike is taken first, so the zero strikes checked at level 2 show that the count was
		// cleared.
		PlayUntil(() => game.strikes == 1, false);
		PlayUntil(() => Time.time > 23);
		PlayUntil(() => game.level == 2, false);
		Assert.InRange(Time.time, 25, 26.1f);
		Assert.Equal(0, game.strikes);
		Assert.Contains("banner \"Too slow?\"", Engine.Print());
		// The board is emptied; the new level's first target spawns right after.
		Assert.Single(Object.FindObjectsOfType<Target>());
		int score = game.score;
		ClickEmpty();
		Assert.Equal(score, game.score);
		PlayUntil(() => game.level == 3);
		Assert.Contains("banner \"Avoid the red ones!\"", Engine.Print());
	}

	[Fact]
	public void RedTargetsFromLevelThreeCostAStrike() {
		Press("Start Game!");
		// Stopping at whichever comes first shows that no red target appears before level 3.
		PlayUntil(() => game.level == 3 || Object.FindObjectsOfType<RedTarget>().Any());
		Assert.Equal(3, game.level);
		RedTarget red = null;
		// A scale above 0.015 gives 0.75 units, 54 pixels, and Clear makes sure the click reaches
		// the red target itself.
		PlayUntil(() => (red = Object.FindObjectsOfType<RedTarget>().FirstOrDefault(r => r.transform.localScale.x > 0.015f && Clear(r))) != null);
		int strikes = game.strikes, shots = game.shots;
		ClickOn(red);
		Assert.Equal(strikes + 1, game.strikes);
		Assert.Contains("object Red Flash", Engine.Print());
		// About four frames later the flash is gone, and clicking the same red target again costs
		// a shot but no strike.
		Wait(0.07f);
		ClickOn(red);
		Assert.DoesNotContain("Red Flash", Engine.Print());
		Assert.Equal(strikes + 1, game.strikes);
		Assert.Equal(shots + 2, game.shots);
	}

	[Fact]
	public void PowerUpsFromLevelFourChargeTheirButtons() {
		Press("Start Game!");
		// As with red targets, no power-up may appear before level 4.
		PlayUntil(() => game.level == 4 || Object.FindObjectsOfType<Nuke>().Any() || Object.FindObjectsOfType<SlowTime>().Any());
		Assert.Equal(4, game.level);

		Nuke nuke = null;
		PlayUntil(() => (nuke = Object.FindObjectsOfType<Nuke>().FirstOrDefault(Clear)) != null);
		ClickOn(nuke);
		Assert.Contains("powerUp", Engine.Print());
		Engine.Frame(FrameSeconds);
		Target[] targets = Object.FindObjectsOfType<Target>();
		Assert.NotEmpty(targets);
		Press("Nuke");
		// None of the targets present before the nuke survive it.
		Assert.Empty(Object.FindObjectsOfType<Target>().Intersect(targets));
		string screen = Engine.Print();
		Assert.Contains("object White Flash", screen);
		Assert.Contains("nuke", screen);
		Assert.False(Shows("button", "Nuke"));

		SlowTime slowTime = null;
		PlayUntil(() => (slowTime = Object.FindObjectsOfType<SlowTime>().FirstOrDefault(Clear)) != null);
		ClickOn(slowTime);
		Engine.Frame(FrameSeconds);
		Press("Slow Time");
		// Half speed for 3 scaled seconds, about 6 real ones.
		Wait(5.9f);
		Assert.Equal(0.5f, Time.timeScale);
		Wait(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shows("button", "Slow Time"));
	}

	[Fact]
	public void HighScoresAndCreditsReturnToTheMenu() {
		PlayerPrefs.SetInt("HighScore", 1234);
		PlayerPrefs.SetInt("HighLevel", 7);
		Press("High scores");
		Assert.True(Shows("label", "Highest score: 1234") && Shows("label", "Highest level: 7"));
		Press("Back...");
		Press("Credits");
		Assert.Equal(2, Engine.gui.Count(item => item.kind == "label"));
		Press("Back...");
		Assert.True(Shows("button", "Start Game!"));
	}

	[Fact]
	public void MusicOffStaysOffInTheGame() {
		Press("Music:  On");
		Assert.True(Shows("button", "Music: Off"));
		Press("Start Game!");
		Assert.Contains("music is off", Engine.Print());
	}

	[Fact]
	public void ExitAndTheCornerObjectsQuitOrStartAGame() {
		Press("Exit");
		Assert.True(Application.hasQuit);
		// Building again resets hasQuit, so each check starts with the game running.
		Scene.Build();
		ClickOn(Object.FindObjectOfType<Quit>());
		Assert.True(Application.hasQuit);
		Scene.Build();
		// The Game Over corner object starts a game straight from the menu, as its banner shows.
		ClickOn(Object.FindObjectOfType<GameOver>());
		Assert.Contains("banner \"Good luck!\"", Engine.Print());
	}

	[Fact]
	public void HitRateIsAWholePercent() {
		Press("Start Game!");
		// Two hits and the miss below make three shots, and 2 out of 3 is 66.7%, shown as 66%, so
		// the rate is cut down rather than rounded.
		PlayUntil(() => game.hits == 2);
		ClickEmpty();
		Assert.True(Shows("label", "Hit rate: 66%"));
	}

	[Fact]
	public void LevelsPastTheNamedOnesShowTheirNumber() {
		Press("Start Game!");
		PlayUntil(() => game.level == 12);
		Assert.Contains("banner \"Level 12\"", Engine.Print());
	}
}
