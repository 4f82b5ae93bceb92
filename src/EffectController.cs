/*
 * Singleton that instantiates effect prefabs under its own transform. Hand and combine effects
 * destroy themselves after fixed delays. Touch effects go back to the caller with no timed
 * destroy. Coin effects fly from a point to the HUD coin icon and then notify the HUD.
 */
using UnityEngine;

public class EffectController : Singleton<EffectController> {
	public GameObject TouchEffect;
	public GameObject CombineEffect;
	public HeartEffect heartEffect;
	public GameObject CoinEffect;
	public CoinCountEffect CoinCount;
	public GameObject HandEffectPrefab;

	public void ShowHandEffect() {
		GameObject go = GameManager.Instantiate(HandEffectPrefab);
		go.transform.parent = transform;
		go.transform.position = Vector3.zero;
		Destroy(go, 3);
	}

	public GameObject ShowTouchEffect(Vector3 pos) {
		GameObject go = GameManager.Instantiate(TouchEffect);
		go.transform.parent = transform;
		go.transform.position = pos;
		// With sound effects off, the spawned touch effect's AudioSource is disabled.
		if (!GameManager.Sound.IsSEEnabled) go.audio.enabled = false;
		return go;
	}

	public void ShowCombineEffect(Vector3 pos) {
		GameObject go = GameManager.Instantiate(CombineEffect);
		go.transform.parent = transform;
		go.transform.position = pos;
		Destroy(go, 0.9f);
	}

	public void ShowHeartEffect(float space, float life) {
		HeartEffect go = GameManager.Instantiate<HeartEffect>(heartEffect);
		go.transform.parent = transform;
		go.transform.position = Vector3.zero;
		go.Space = space;
		go.Life = life;
	}

	public void ShowCoinEffect(Vector3 pos, int count, bool ui) {
		GameObject go = GameManager.Instantiate(CoinEffect);
		go.SetLayer(Singleton<GUIGroup>.Instance.HUD.CoinIcon.gameObject.layer, true);
		go.transform.parent = transform;
		if (ui) {
			go.transform.position = pos;
		} else {
			// A position that is not in UI space goes through the chapter camera's viewport into
			// UI-camera world space, so the coin starts where the object appears on screen.
			go.transform.position = GameManager.Display.UICamera.ViewportToWorldPoint(EscapeGameController.Instance.CurrentChapter.chapterCamera.GameCamera.WorldToViewportPoint(pos));
		}
		go.transform.SetZ(-500);
		// Three-point path: the start, a middle point with a random integer x from -100 to 99 at
		// half the icon's y and z -1000, then the icon offset by -1000 on z.
		Vector3[] paths = new Vector3[] {
				go.transform.position,
				new Vector3(Random.Range(-100, 100), Singleton<GUIGroup>.Instance.HUD.CoinIcon.position.y / 2, -1000),
				Singleton<GUIGroup>.Instance.HUD.CoinIcon.position + (Vector3.back*1000),
		};


		CoinCountEffect e = GameManager.Instantiate<CoinCountEffect>(CoinCount);
		e.transform.parent = transform;
		e.gameObject.SetLayer(Singleton<GUIGroup>.Instance.HUD.CoinIcon.gameObject.layer, true);
		e.transform.position = go.transform.position;
		e.Count.text = Localize.Format(Strings.coin_count, count);

		// The 2-second flight ends by sending UpdateCoinPlus to the HUD with the count and the
		// coin, which is destroyed one second later.
		iTween.MoveTo(go, iTween.Hash("path", paths, "easetype", iTween.EaseType.easeInOutQuad, "time", 2,
			"oncomplete", "UpdateCoinPlus", "oncompletetarget", Singleton<GUIGroup>.Instance.HUD.gameObject, "oncompleteparams", new object[] { count, go }));
		Destroy(go, 3);
	}
}
