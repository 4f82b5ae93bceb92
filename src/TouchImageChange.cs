/*
 * Sprite shows NormalImage until SaveKey is set and CompleteImage after; OnTouch sets the key and
 * re-runs Awake once CurrentTouchCount reaches TouchCount.
 */
using UnityEngine;

public class TouchImageChange : EscapeInformation {
	public int TouchCount;
	public int CurrentTouchCount;
	public string SaveKey;
	public string NormalImage;
	public string CompleteImage;
	public tk2dBaseSprite Sprite;

	private void Awake() {
		Sprite.SetSprite(PlayerPrefs.GetInt(SaveKey, 0) == 0 ? NormalImage : CompleteImage);
	}

	public void OnTouch() {
		if (PlayerPrefs.GetInt(SaveKey, 0) == 0 && TouchCount <= CurrentTouchCount) {
			PlayerPrefs.SetInt(SaveKey, 1);
			Awake();
		}
	}
}
