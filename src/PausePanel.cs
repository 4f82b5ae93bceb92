/*
 * Resumes the game whenever the pause panel finishes hiding.
 */
using UnityEngine;

public class PausePanel : Panel
{
	/// <summary>
	/// 終了
	/// </summary>
	protected override void OnPanelHided ()
	{
		GameController.Instance.GameResume();
	}
}
