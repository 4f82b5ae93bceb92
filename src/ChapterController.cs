/*
 * Drives one playable chapter. Awake gathers the child event items, binds them to this chapter and
 * initializes them. StartChapter locks input, fades in the music and runs the title opening, which
 * unlocks play when it ends. While unlocked, Update adds up play time, recognises taps that miss
 * the UI, and polls each event item by its type. Lock and UnLock set this flag together with the
 * map's own lock.
 */
using UnityEngine;
using System.Collections;


public class ChapterController : MonoBehaviour {
	public EventItem[] Items;
	public float PlayTime;
	public ChapterCamera chapterCamera;

	public MapController Map;

	public bool IsLock;

	public int TouchCount;

	public tk2dTextMesh Title;
	public tk2dTextMesh Date;

	public AudioSource Audio;
	public float MaxBGMVolume = 1;

	public bool IsStartChapter;

	private Vector3 touchPosition;
	private bool isTouch;

	/// <summary>
	/// Fades in over 1 s, holds until 4 s, then fades out over 1 s, so the title shows for about 5
	/// s before input is unlocked.
	/// </summary>
	IEnumerator Opening() {
		Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
		iTween.ValueTo(gameObject, iTween.Hash("from", new Color(0, 0, 0, 0), "to", Color.white, "time", 1, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateTextColor"));
		yield return new WaitForSeconds(4);
		iTween.ValueTo(gameObject, iTween.Hash("from", Color.white, "to", new Color(0, 0, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateTextColor"));
		yield return new WaitForSeconds(1);

		Map.IsLock = false;
		IsLock = false;
		Title.gameObject.SetActive(false);
		Date.gameObject.SetActive(false);
		Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
		// First-time tutorial: input stays locked until the dialog callback runs, and only that
		// callback records the flag, so the tutorial repeats until it is answered.
		if (IsStartChapter && PlayerPrefs.GetInt("IsStartChapter", 0) == 0) {
			Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
			Map.IsLock = true;
			IsLock = true;
			
			MessageDialog md = MessageDialog.Show(Localize.Format(Strings.Tutorial_s1Insideroom), DialogButtons.OK);
			md.Callback = (b)=> {
				Map.IsLock = false;
				IsLock = false;
				Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
				PlayerPrefs.SetInt("IsStartChapter", 1);
				PlayerPrefs.Save();
			};
		}
	}

	private void OnUpdateTextColor(Color c) {
		Title.color = c;
		Date.color = c;
	}

	protected virtual void Awake() {
		Items = GetComponentsInChildren<EventItem>();
		Map = GetComponent<MapController>();
		IsLock = false;
		foreach (EventItem item in Items) {
			item.Chapter = this;
			item.Initialize();
		}

		if (!GameManager.Sound.IsBGMEnabled) {
			AudioSource[] audios = GetComponentsInChildren<AudioSource>();
			foreach (AudioSource audio in audios) {
				if (audio.loop) audio.Stop();
			}
		}
	}

	public virtual void StartChapter() {
		Map.IsLock = true;
		IsLock = true;
		Title.color = new Color(1, 1, 1, 0);
		Date.color = new Color(1, 1, 1, 0);
		Title.scale = Vector3.one * 1;
		Date.scale = Vector3.one * 0.6f;
		Title.transform.localPosition = Vector3.zero;
		Date.transform.localPosition = Vector3.down * 50;

		// No time is given, so the music fade uses iTween's default duration.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", MaxBGMVolume, "onupdate", "OnAudioUpdate" , "easetype", iTween.EaseType.linear));

		StartCoroutine(Opening());
	}

	private void OnAudioUpdate(float a) {
		Audio.volume = a;
	}

	public void Lock() {
		Map.IsLock = true; 
		IsLock = true;
	}

	public void UnLock() {
		Map.IsLock = false; 
		IsLock = false;
	}


	void Update() {
		if (Date.gameObject.activeInHierarchy)
			Date.text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

		if (IsLock)
			return;
		PlayTime += Time.deltaTime;

		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			// A press that lands on a UI-camera collider is ignored, and returning here also skips
			// the event loop for that frame.
			if (Physics.Raycast(GameManager.Display.UICamera.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, GameManager.Display.UICamera.cullingMask)) {
				return;
			}
			touchPosition = Input.mousePosition;
			isTouch = true;
		}

		if (Input.GetMouseButton(0)) {
			// Moving more than 10 pixels while held turns the press into a drag; a release 6
			// pixels away still counts as a tap.
			if (Vector3.Distance(Input.mousePosition, touchPosition) > 10 ) {
				isTouch = false;
			}
		}

		if (Input.GetMouseButtonUp(0) && isTouch) {
			isTouch = false;
			Singleton<EffectController>.Instance.ShowTouchEffect(chapterCamera.GameCamera.ScreenToWorldPoint(Input.mousePosition));
			TouchCount++;
		}

		foreach (EventItem item in Items) {
			if (item.IsCompleted && item.IsOneShot)
				continue;
			if (item.Type == EventTypes.Time) {
				if (!item.IsStart || item.IsExcuting)
					continue;

				TimeEventItem ti = (TimeEventItem)item;
				// Fires once PlayTime - StartTime reaches Time: StartTime 12 and Time 5 fire at
				// PlayTime 17. Clearing IsStart and setting IsExcuting first stops it from firing
				// again on the next frame.
				if (ti.Time <= PlayTime - ti.StartTime) {
					ti.IsStart = false;
					ti.IsExcuting = true;
					ti.Excute();
				}
			} else if (item.Type == EventTypes.Touch) {
				TouchEventItem ti = (TouchEventItem)item;

				if (ti.IsStart)
					ti.CheckTouch();
			} else if (item.Type == EventTypes.TouchCount) {
				if (!item.IsStart)
					continue;
				// Checked on any release, tap or not, against a count that already includes this
				// release when it was a tap.
				if (Input.GetMouseButtonUp(0)) {
					TouchCountEventItem ti = (TouchCountEventItem)item;
					ti.CheckTouch(TouchCount);
				}
			}
		}
	}
}
