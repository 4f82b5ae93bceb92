/*
 * Chapter variant with setters for title and date colour and light intensity; from Start it plays
 * Sounds.se_voice_umeki2 every 60 seconds, the first time after one minute.
 */
using UnityEngine;
using System.Collections;

public class Chapter2Controller : ChapterController {

	public Light light;

	void OnUpdateTextColor(Color c) {
		Title.color = c;
		Date.color = c;
	}

	void OnUpdateLight(float intensity) {
		light.intensity = intensity;
	}

	void Start() {
		StartCoroutine(StartSoundCoroutine());
	}

	IEnumerator StartSoundCoroutine() {
		while (true) {
			yield return new WaitForSeconds(60);
			GameManager.Sound.PlaySE(Sounds.se_voice_umeki2);
		}
	}
}
