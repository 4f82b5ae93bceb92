/*
 * Shows a set of hole objects. OnCreate matches them to the "Anaisshowd" flag, and the first
 * ShowMessage call sets the flag and reveals them one per second with sound, shake and vibration,
 * then unlocks an achievement.
 */
using UnityEngine;
using System.Collections;

public class S2MotherEscapeInformation : EscapeInformation {
	public GameObject[] Anas;

	public override void OnCreate() {
		base.OnCreate();
		if (PlayerPrefs.GetInt("Anaisshowd", 0) == 1) {
			foreach (GameObject go in Anas) go.SetActive(true);
		} else {
			foreach (GameObject go in Anas) go.SetActive(false);
		}
	}

	public void ShowMessage(Button button) {
		((DetailPanel)Parent).ShowMessage(button);
		ShowAna();
	}

	public void ShowAna() {
		// The flag is set before the coroutine starts, so later calls never replay the reveal.
		if (PlayerPrefs.GetInt("Anaisshowd", 0) == 0) {
			PlayerPrefs.SetInt("Anaisshowd", 1);
			StartCoroutine(ShowAnaCoroutine());
		}
	}

	IEnumerator ShowAnaCoroutine() {
		foreach (GameObject go in Anas) {
			go.SetActive(true);
			// Objects still inactive in the hierarchy get no effects and no delay.
			if (go.activeInHierarchy) {
				GameManager.Sound.PlaySE(Sounds.se_hole);
				iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20, 20, 0), "time", 0.5));
				GameManager.Sound.PlaySE(Sounds.se_shock);
				GameManager.Sound.Vibrate();

				yield return new WaitForSeconds(1);
			}
		}
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_S2_HOLES");
	}
}
