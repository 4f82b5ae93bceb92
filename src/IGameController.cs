/// <summary>
/// Five lifecycle calls a game controller exposes, and five GameStatus states.
/// </summary>
public interface IGameController
{
	void GameStart ();
	void GameClear ();
	void GameOver ();
	void GamePause ();
	void GameQuit ();
}

public enum GameStatus
{
	Initialize,
	Playing,
	Pause,
	Clear,
	Over
}
