/*
 * Phone-call content. Opening shows the calling state, stops the chapter music, silences its own
 * audio when sound effects are off, and vibrates. Answering switches to talking and fades the face
 * away after 13 seconds. Repeated cancel taps can break the phone and save CompletedKey. Closing
 * restarts the chapter music if BGM is enabled.
 */
using UnityEngine;
using System.Collections;

public class PhoneEscapeInformation : EscapeInformation {
	public GameObject Calling;
	public GameObject Talking;
	public GameObject Broken;
	public int BrokenCount;
	public int CurrentTouchCount;
	public GameObject OffSound;
	public tk2dBaseSprite Face;

	public void OnTouchTalk() {
		Calling.SetActive(false);
		Talking.SetActive(true);
		StartCoroutine(PlaySe());
	}

	IEnumerator PlaySe() {
		yield return new WaitForSeconds(13);
		Face.ColorTo(new Color(1, 1, 1, 0), 0.5f);
		OffSound.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		Face.gameObject.SetActive(false);
	}

	public void OnTouchCancel() {
		CurrentTouchCount++;
		// Equality means the break fires exactly once, on tap number BrokenCount.
		if (BrokenCount == CurrentTouchCount) {
			Broken.SetActive(true);
			GameManager.Sound.PlaySE(Sounds.se_hibi);
			GameManager.Sound.Vibrate();

			PlayerPrefs.SetInt(CompletedKey, 1);
			PlayerPrefs.Save();
		}
	}

	public override void OnCreate() {
		base.OnCreate();
		Calling.SetActive(true);
		Talking.SetActive(false);
		EscapeGameController.Instance.CurrentChapter.Audio.Stop();
		if (!GameManager.Sound.IsSEEnabled) {
			// Passing true also includes sources on inactive children.
			AudioSource[] audios = GetComponentsInChildren<AudioSource>(true);
			foreach (AudioSource audio in audios) audio.enabled = false;
		}

		GameManager.Sound.Vibrate();
	}

	public override void OnClosed() {
		base.OnClosed();
		if (GameManager.Sound.IsBGMEnabled) {
			EscapeGameController.Instance.CurrentChapter.Audio.Play();
		}
	}
}
