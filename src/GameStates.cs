/// <summary>
/// Numbered game phases and screens, from start menu through play to high scores.
/// </summary>
enum GameStates
{
	StartMenu = 0,
	Play = 1,
	GameOver = 2,
	Restart = 3,
	About = 4,
	HighScore = 5,
}
