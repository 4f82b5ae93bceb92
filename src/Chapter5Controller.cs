/*
 * Chapter whose layout depends on the PlayerPrefs key "Chapter5Controller". Awake picks Items2
 * when the key is 1 and Items1 otherwise, and StartChapter shows Step1 when it is 0 and Step2
 * otherwise. Two looping coroutines add random water-drop sounds and a voice effect that repeats
 * every minute.
 */
using UnityEngine;
using System.Collections;

public class Chapter5Controller : ChapterController {

	public GameObject Step1;
	public GameObject Step2;
	public EventItem[] Items1;
	public EventItem[] Items2;

	public override void StartChapter() {
		base.StartChapter();

		if ( PlayerPrefs.GetInt("Chapter5Controller", 0) == 0) {
			Step1.SetActive(true);
			Step2.SetActive(false);
		} else {
			Step1.SetActive(false);
			Step2.SetActive(true);
		}

		StartCoroutine(PlayerSound());
	}

	IEnumerator PlayerSound() {
		while (true) {
			// Integer Random.Range excludes its maximum, so a drop plays every 2 to 7 seconds and
			// each of the two sounds has an even chance.
			yield return new WaitForSeconds(Random.Range(2, 8));
			if ( Random.Range(0, 2) == 0) {
				GameManager.Sound.PlaySE(Sounds.se_waterdrop1);
			} else {
				GameManager.Sound.PlaySE(Sounds.se_waterdrop2);
			}
		}
	}

	/// <summary>
	/// Replaces the base Awake without calling it, so Items come from the inspector arrays instead
	/// of from child components.
	/// </summary>
	protected override void Awake() {
		Map = GetComponent<MapController>();
		IsLock = false;
		if ( PlayerPrefs.GetInt("Chapter5Controller", 0) == 1) {
			Items = Items2; 
			foreach (EventItem item in Items) {
				item.Chapter = this;
				item.Initialize();
			}
		} else {
			Items = Items1; 
			foreach (EventItem item in Items) {
				item.Chapter = this;
				item.Initialize();
			}
		}
		if (!GameManager.Sound.IsBGMEnabled) {
			AudioSource[] audios = GetComponentsInChildren<AudioSource>();
			foreach (AudioSource audio in audios) {
				if (audio.loop) audio.Stop();
			}
		}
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
