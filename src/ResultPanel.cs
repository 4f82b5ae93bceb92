using UnityEngine;

/// <summary>
/// Result screen buttons.
/// </summary>
public class ResultPanel : Panel
{
	public tk2dTextMesh Score;

	/// <summary>
	/// もう一度ランキングボタン
	/// </summary>
	public void GoStartup()
	{
		// Goes back to the start screen, with time running again after GameClear stopped it.
		Time.timeScale = 1f;
		GameController.Instance.GameInitialize();
	}

	/// <summary>
	/// もう一度ボタン
	/// </summary>
	public void Retry()
	{
		// Starts another play.
		GameController.Instance.GameStart();
	}

	/// <summary>
	/// もっと上を目指せ　ボタン
	/// </summary>
	public void MoreGame()
	{

	}

	/// <summary>
	/// ランキングボタン
	/// </summary>
	public void Ranking()
	{
		// Uses the Game Center leaderboard.
		GameManager.Service.GameCenter.ShowLeaderboard();
	}
}
