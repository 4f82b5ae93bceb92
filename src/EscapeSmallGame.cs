/*
 * Base for mini-game content with empty virtual hooks; Awake falls back to the shared GUI game
 * camera when none is assigned.
 */
using UnityEngine;

public class EscapeSmallGame : EscapeContent {
	public Camera GameCamera;

	void Awake() {
		if (GameCamera == null) {
			GameCamera = Singleton<GUIGroup>.Instance.Game.GUICamera;
		}
	}

	public virtual void GameStart() {}

	public virtual void LoadGame() {}

	public virtual void SaveGame() {}

	public virtual void GameClear() {
		Debug.Log("Small Game Clear");
	}

	public virtual void Unlock() {}

}
