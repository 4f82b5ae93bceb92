/*
 * Photo content that cracks after repeated taps. While SaveKey is unset, taps are counted: one set
 * count shakes the photo, and a later count shakes the camera, swaps in CompleteImage and marks
 * Completing. Closing saves SaveKey only when Completing. Awake picks the texture from SaveKey,
 * and BrokenCoroutine is a timed variant that sets the key itself.
 */
using UnityEngine;
using System.Collections;

public class S2FamilyPhoto : EscapeInformation {
	public string SaveKey;

	public Texture NormalImage;
	public Texture CompleteImage;
	public Renderer Sprite;
	public int ShakeTouchCount;
	public int BrokenTouchCount;

	public int CurrentTouchCount;

	public bool Completing;

	public void Start() {
	}

	public void OnTouch(Button button) {
		if (PlayerPrefs.GetInt(SaveKey, 0) == 0) {
			CurrentTouchCount++;
			// With ShakeTouchCount 3 and BrokenTouchCount 6, tap 3 shakes and tap 6 breaks, while
			// other taps only open the panel; if the two counts are equal, only the shake runs.
			if (CurrentTouchCount == ShakeTouchCount) {
				iTween.ShakePosition( gameObject, iTween.Hash("amount", new Vector3(5, 5, 0), "time", 0.6, "easetype", iTween.EaseType.linear));
				GameManager.Sound.PlaySE(Sounds.se_dondon);
			} else if (CurrentTouchCount == BrokenTouchCount) {
				iTween.ShakePosition( GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20, 20, 0), "time", 0.5));
				GameManager.Sound.PlaySE(Sounds.se_hibi);
				GameManager.Sound.Vibrate();
				Sprite.material.SetTexture("_MainTex", CompleteImage);
				Completing = true;
			}
		}
		((DetailPanel)Parent).Show(button.name);
	}

	public IEnumerator BrokenCoroutine() {
		yield return new WaitForSeconds(3);
		for (int i = 0; i < 2; i++) {
			iTween.ShakePosition( gameObject, iTween.Hash("amount", new Vector3(5, 5, 0), "time", 0.6, "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds(1);
		}
		PlayerPrefs.SetInt(SaveKey, 1);
		Awake();
		iTween.ShakePosition( GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20, 20, 0), "time", 0.5));
	}

	private void Awake() {
		Sprite.material.SetTexture("_MainTex", PlayerPrefs.GetInt(SaveKey, 0) == 0 ? NormalImage : CompleteImage);
	}

	public override void OnClosed() {
		if (Completing) {
			PlayerPrefs.SetInt(SaveKey, 1);
			base.OnClosed();

		}
	}
}
